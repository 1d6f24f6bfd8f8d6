/*
 * Holds reward-video callback delegates; its Awake and Start do nothing.
 */
using UnityEngine;

public class YSAdManager : MonoBehaviour {
    public delegate void AdCallback();
    public AdCallback OnRewardVideoAdFinished, OnRewardVideoAdSkippedOrFailed;

	protected void Awake () {

	}
	
	protected void Start () {
	}
}
