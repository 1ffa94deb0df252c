/*
 * Holds a fixed table of interface strings per language code and answers lookups in the language
 * currently selected. Keys gives each text a position, and every language's array must list its
 * texts in that same order and length, because GetText returns the entry at the key's index.
 * SetLanguage switches only to codes present in the table and otherwise keeps the current one,
 * which starts as English. An unknown key comes back unchanged, so a missing key shows its own
 * name instead of throwing.
 */
using System.Collections.Generic;

/// <summary>UI texts of every language, looked up by key in the language set last (English by default).</summary>
public static class LanguageTexts
{
    /// <summary>
    /// Position here is the index into each language's array; adding a key means adding a text at
    /// the same spot in every language, or lookups for later keys shift or run past the end.
    /// </summary>
    private static readonly string[] Keys =
    {
        "MoveSpeed", "BulletSpeed", "ReloadBullet", "BulletDamage", "HealthRegain", "MaxHealth",
        "RewardedVideo", "UpgradeTank",
        "toMove", "toRotate", "score",
        "RateTitle",
        "RateMessage",
        "YesTitle", "LaterTitle", "NoTitle"
    };

    /// <summary>
    /// Keyed by upper-case two-letter codes; the default dictionary comparer is case-sensitive, so
    /// "tr" is not found and SetLanguage ignores it.
    /// </summary>
    private static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
    {
        {
            "EN", new[]
            {
                "Move Speed", "Bullet Speed", "Reload", "Bullet Damage", "Health Regen", "Max Health",
                "Watch a video to continue", "Upgrade your tank",
                "to move", "to aim and fire", "Score",
                "Rate the game",
                "If you enjoy playing, please take a moment to rate it. Thanks for your support!",
                "Rate now", "Later", "No, thanks"
            }
        },
        {
            "TR", new[]
            {
                "Hareket Hızı", "Mermi Hızı", "Yeniden Doldurma", "Mermi Hasarı", "Can Yenileme", "Maksimum Can",
                "Devam etmek için video izle", "Tankını geliştir",
                "hareket etmek için", "nişan alıp ateş etmek için", "Skor",
                "Oyunu değerlendir",
                "Oynamaktan keyif alıyorsan lütfen bir dakikanı ayırıp oyunu değerlendir. Desteğin için teşekkürler!",
                "Şimdi değerlendir", "Daha sonra", "Hayır, teşekkürler"
            }
        },
        {
            "PT", new[]
            {
                "Velocidade de Movimento", "Velocidade da Bala", "Recarga", "Dano da Bala", "Regeneração de Vida", "Vida Máxima",
                "Assista a um vídeo para continuar", "Melhore seu tanque",
                "para mover", "para mirar e atirar", "Pontuação",
                "Avalie o jogo",
                "Se você gosta de jogar, reserve um momento para avaliá-lo. Obrigado pelo apoio!",
                "Avaliar agora", "Mais tarde", "Não, obrigado"
            }
        },
        {
            "KR", new[]
            {
                "이동 속도", "총알 속도", "재장전", "총알 공격력", "체력 회복", "최대 체력",
                "동영상을 보고 계속하기", "탱크를 업그레이드하세요",
                "이동", "조준 및 발사", "점수",
                "게임 평가하기",
                "게임이 즐거우셨다면 잠시 시간을 내어 평가해 주세요. 응원해 주셔서 감사합니다!",
                "지금 평가하기", "나중에", "아니요, 괜찮습니다"
            }
        },
        {
            "FR", new[]
            {
                "Vitesse de déplacement", "Vitesse des balles", "Rechargement", "Dégâts des balles", "Régénération de vie", "Vie maximale",
                "Regardez une vidéo pour continuer", "Améliorez votre tank",
                "pour se déplacer", "pour viser et tirer", "Score",
                "Notez le jeu",
                "Si vous aimez jouer, prenez un instant pour le noter. Merci pour votre soutien !",
                "Noter maintenant", "Plus tard", "Non, merci"
            }
        },
        {
            "DE", new[]
            {
                "Bewegungstempo", "Geschosstempo", "Nachladen", "Geschossschaden", "Lebensregeneration", "Max. Leben",
                "Video ansehen und weiterspielen", "Verbessere deinen Panzer",
                "zum Bewegen", "zum Zielen und Schießen", "Punkte",
                "Spiel bewerten",
                "Wenn dir das Spiel gefällt, nimm dir bitte kurz Zeit, es zu bewerten. Danke für deine Unterstützung!",
                "Jetzt bewerten", "Später", "Nein, danke"
            }
        },
        {
            "ES", new[]
            {
                "Velocidad de movimiento", "Velocidad de bala", "Recarga", "Daño de bala", "Regeneración de vida", "Vida máxima",
                "Mira un vídeo para continuar", "Mejora tu tanque",
                "para moverte", "para apuntar y disparar", "Puntuación",
                "Valora el juego",
                "Si te gusta jugar, tómate un momento para valorarlo. ¡Gracias por tu apoyo!",
                "Valorar ahora", "Más tarde", "No, gracias"
            }
        },
        {
            "RU", new[]
            {
                "Скорость движения", "Скорость снарядов", "Перезарядка", "Урон снарядов", "Регенерация здоровья", "Макс. здоровье",
                "Посмотрите видео, чтобы продолжить", "Улучшите свой танк",
                "для движения", "для прицела и стрельбы", "Очки",
                "Оцените игру",
                "Если вам нравится игра, пожалуйста, найдите минутку, чтобы оценить её. Спасибо за поддержку!",
                "Оценить сейчас", "Позже", "Нет, спасибо"
            }
        },
        {
            "IT", new[]
            {
                "Velocità di movimento", "Velocità dei proiettili", "Ricarica", "Danno dei proiettili", "Rigenerazione salute", "Salute massima",
                "Guarda un video per continuare", "Potenzia il tuo carro armato",
                "per muoverti", "per mirare e sparare", "Punteggio",
                "Valuta il gioco",
                "Se ti piace giocare, dedica un momento a valutarlo. Grazie per il tuo supporto!",
                "Valuta ora", "Più tardi", "No, grazie"
            }
        },
        {
            "AR", new[]
            {
                "سرعة الحركة", "سرعة الرصاص", "إعادة التعبئة", "ضرر الرصاص", "استعادة الصحة", "الصحة القصوى",
                "شاهد فيديو للمتابعة", "طوّر دبابتك",
                "للتحرك", "للتصويب والإطلاق", "النتيجة",
                "قيّم اللعبة",
                "إذا كنت تستمتع باللعب، فالرجاء تخصيص لحظة لتقييمها. شكرًا لدعمك!",
                "قيّم الآن", "لاحقًا", "لا، شكرًا"
            }
        },
        {
            "ZH", new[]
            {
                "移动速度", "子弹速度", "装填速度", "子弹伤害", "生命恢复", "最大生命值",
                "观看视频以继续", "升级你的坦克",
                "移动", "瞄准并射击", "得分",
                "为游戏评分",
                "如果你喜欢这款游戏，请花点时间为它评分。感谢你的支持！",
                "立即评分", "稍后", "不了，谢谢"
            }
        }
    };

    /// <summary>
    /// Static, so one language holds for the whole program and every caller of GetText.
    /// </summary>
    private static string current = "EN";

    public static void SetLanguage(string language)
    {
        // A null or unknown code leaves the language as it was, so current always names an entry
        // of Texts.
        if (language != null && Texts.ContainsKey(language))
        {
            current = language;
        }
    }

    public static string GetText(string key)
    {
        // A linear scan over the sixteen keys; the first exact match wins.
        for (int i = 0; i < Keys.Length; i++)
        {
            if (Keys[i] == key)
            {
                // Example: with "TR" set, "score" sits at index 10 and returns the Turkish score
                // title.
                return Texts[current][i];
            }
        }
        // Matching is exact, so "Score" falls through and is returned as it was given.
        return key;
    }
}
