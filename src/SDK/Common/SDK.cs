/*
 * Declares interfaces for an ad and app SDK bridge. One client starts the SDK, exits the app and
 * stores default ad settings. Others load and show interstitial ads or show and hide a banner.
 * Listeners receive finish, error, load and dismiss notifications. None has an access modifier, so
 * each is internal to its assembly.
 */
using System;
 namespace SDK.Common
{       interface ISDKListener
        {
                void onFinish(int intfinish, string str);

                void onError(string str);
        }

        interface IntertitialAdClient
        {

                void setAdListener();

                void loadAds(String param);

                void loadAndShowAds(String param);

                void showAds(String param);
               
                void showTest(String str);

                void addDeviceTest(String str);
        }
        interface BannerAdClient
        {
                void showBanner(int position);

                void hideBanner();
        }

        interface SDKClient
        {
                void startSDK();

                void exitApp();

                void showTest(String str);

                /// <summary>
                /// Same settings as setDefaultAdsAllParam plus a leading param string; the numeric
                /// arguments are plain ints with no range enforced here.
                /// </summary>
                void setDefaultAds(String param, String type, String idads,
                                int first, int next, int freAds, int freBottomAds,
                                int back, int color);

                void setDefaultAdsAllParam(String type, String idads, int first,
                                int next, int freAds, int freBottomAds, int back, int color);
        }
        interface IAdListener
        {
                void onLoaded(String param);

                void onError(String param, String error);

                void onDismissed(String param);
        }
 }
