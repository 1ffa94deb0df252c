/*
 * Pools NameScore labels under a canvas and reuses them on each pass. Start begins a pass, and
 * GetObject hands out labels in order, creating and parenting new ones when needed. End moves any
 * labels the previous pass used but this one did not off screen. The array doubles in size when it
 * fills.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class NameScoreContainer
{
	private static readonly Vector3 HidePosition = new Vector3(-100, -100, 0);

	private NameScore[] pool;
	private NameScore prefab;
	private Transform canvas;
	private int poolSize;
	private int currentCount;
	private int initalizedCount;
	private int lastUsed;

	public NameScoreContainer(NameScore _prefab, int _poolSize, int _initalizationCount, Transform canvas)
	{
		_prefab.transform.position = HidePosition;
		_poolSize = Mathf.Max(_poolSize, 1);
		prefab = _prefab;
		this.canvas = canvas;
		initalizedCount = _initalizationCount;
		currentCount = 0;
		poolSize = _poolSize;
		pool = new NameScore[poolSize];
		for(int i = 0; i < initalizedCount; i++)
		{
			pool[i] = Object.Instantiate(prefab);
			pool[i].transform.SetParent(canvas);
		}
	}

	public void Start()
	{
		// Remembers how many labels the last pass used, so End can hide the ones this pass left
		// unclaimed.
		lastUsed = currentCount;
		currentCount = 0;
	}

	public void End()
	{
		for(int i = currentCount; i < lastUsed; i++)
		{
			pool[i].transform.position = HidePosition;
		}
	}

	public NameScore GetObject()
	{
		// Beyond the labels already created, a new one is instantiated. Once the created count
		// reaches the array length, the array doubles and keeps its old entries.
		if(currentCount >= initalizedCount)
		{
			initalizedCount++;
			if(initalizedCount >= poolSize)
			{
				NameScore[] tempArray = new NameScore[poolSize * 2];
				for(int i = 0; i < poolSize; i++)
				{
					tempArray[i] = pool[i];
				}
				pool = tempArray;
				poolSize *= 2;
			}
			pool[currentCount] = Object.Instantiate(prefab);
			pool[currentCount].transform.SetParent(canvas);
		}
		return pool[currentCount++];
	}
}
