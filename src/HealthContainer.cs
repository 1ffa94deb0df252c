/*
 * Pools HealthBar instances for reuse each frame. Call Start before handing out bars, GetObject
 * once per bar needed, then End. End parks the bars used last frame but not this one at an
 * offscreen spot. Bars are created lazily, and the array doubles when full.
 */
using UnityEngine;

public class HealthContainer
{
    HealthBar[] pool;

    HealthBar prefab;

    private static Vector3 HidePosition = new Vector3(-100, -100, 0);

    int poolSize;
    int currentCount;
    int initalizedCount;
    int lastUsed;

    public HealthContainer(HealthBar _prefab, int _poolSize, int _initalizationCount = 0)
    {
        _prefab.transform.position = HidePosition;

        _poolSize = Mathf.Max(_poolSize, 1);

        prefab = _prefab;
        initalizedCount = _initalizationCount;
        currentCount = 0;
        poolSize = _poolSize;

        pool = new HealthBar[poolSize];

        for (int i = 0; i < initalizedCount; i++)
        {
            pool[i] = Object.Instantiate(prefab);
        }
    }

    public void Start()
    {
        lastUsed = currentCount;
        currentCount = 0;
    }

    public void End()
    {
        for (int i = currentCount; i < lastUsed; i++)
        {
            pool[i].transform.position = HidePosition;
        }
    }

    /// <summary>
    /// Example with poolSize 4 and nothing created yet: calls 1 to 3 instantiate slots 0 to 2. Call
    /// 4 raises the created count to 4, which doubles the array to 8 before slot 3 is instantiated.
    /// </summary>
    public HealthBar GetObject()
    {
        if (currentCount >= initalizedCount)
        {
            initalizedCount++;
            if (initalizedCount >= poolSize)
            {
                HealthBar[] temp = new HealthBar[poolSize * 2];
                for (int i = 0; i < poolSize; i++)
                {
                    temp[i] = pool[i];
                }
                pool = temp;
                poolSize *= 2;
            }
            pool[currentCount] = Object.Instantiate(prefab);
        }
        return pool[currentCount++];
    }
}
