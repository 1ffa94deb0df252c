/// <summary>
/// Eleven language codes, each worth its position, EN being 0.
/// </summary>
public enum Languages { EN, TR, PT, KR, FR, DE, ES, RU, IT, AR, ZH }
