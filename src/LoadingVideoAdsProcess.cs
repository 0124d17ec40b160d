using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingVideoAdsProcess : MonoBehaviour
{
  public GameObject loading_result;
  public GameObject loading_ads;

  private static LoadingVideoAdsProcess _instance = null;
  public static LoadingVideoAdsProcess Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = Object.Instantiate<LoadingVideoAdsProcess>(CytarenSdk.Instance.loadingAdPref);
        DontDestroyOnLoad(_instance);
      }

      return _instance;
    }
  }

  void OnEnable()
  {
  }

  // Start is called before the first frame update
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void ResetLoadingHint()
  {
    loading_result.GetComponent<Text>().text = "The Video is Loading... \n Please Wait !";
#if CYTAREN_MAIWO
    loading_result.GetComponent<Text>().text = "正在加载视频...";
#endif

  }

  public void DisableLoadingResult()
  {
    loading_ads.SetActive(false);
  }

  public void ProcessLoadingResult(bool _isFail, bool isCn = false)
  {
    if (_isFail)
    {
      var hintInfo = isCn ? "视频加载失败!!" : "Video Loading Fail !!";
      loading_result.GetComponent<Text>().text = hintInfo;
    }
#if UNITY_ANDROID && !UNITY_EDITOR
    else
    {
            LogUtils.Log("广告播放成功");
    }
#endif
    loading_ads.SetActive(true);
    StartCoroutine(DisableLoadingAdsUI());
  }

  IEnumerator DisableLoadingAdsUI()
  {
    yield return new WaitForSeconds(1.0f);
    loading_ads.SetActive(false);
#if UNITY_ANDROID && !UNITY_EDITOR
    Screen.orientation = ScreenOrientation.AutoRotation;
#endif
  }
}
