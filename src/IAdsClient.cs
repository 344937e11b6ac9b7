/*
 * Defines an ads client that loads and shows interstitial and rewarded video ads. It reports each
 * lifecycle step through assignable parameterless delegate properties.
 */
using UnityEngine;

public delegate void AdsDelegate();

public interface IAdsClient 
{
    AdsDelegate eventOnRewardedVideoLoaded { get; set; }
    AdsDelegate eventOnInterstitialLoaded { get; set; }
    AdsDelegate eventOnInterstitialFailedToLoad { get; set; }
    AdsDelegate eventOnInterstitialShown { get; set; }
    AdsDelegate eventOnInterstitialClosed { get; set; }
    AdsDelegate eventOnInterstitialClicked { get; set; }
    AdsDelegate eventOnRewardedVideoFailedToLoad { get; set; }
    AdsDelegate eventOnRewardedVideoShown { get; set; }
    AdsDelegate eventOnRewardedVideoClosed { get; set; }
    AdsDelegate eventOnRewardedVideoFinished { get; set; }

    void Initialize();
    void ShowInterstitial();
    void ShowRewardedVideo();
    /// <summary>
    /// These queries let a caller check that an ad is available before calling the matching show
    /// method.
    /// </summary>
    bool isInterstitialLoaded();
    bool isRewardedVideoLoaded();
}
