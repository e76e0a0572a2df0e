/*
 * Plain holder of four flags for angel guide display and angel granting.
 */
using UnityEngine;

public class AngelGuideState
{
	public bool isGuideShowed;
	public bool isAngelAddToUser;
	public bool isMainAngelGuideShow;
	public bool hasShowBeginAngelGuide;
}
