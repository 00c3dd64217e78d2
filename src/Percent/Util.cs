/*
 * Holds shared definitions: a serializable bool UnityEvent, sentinel constants for unset values,
 * and static helpers that report the platform, a two-letter region code and a coarse screen
 * orientation.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Percent.View;
using ScreenOrientation = Percent.View.ScreenOrientation;

namespace Percent
{

    [System.Serializable]
    public class BoolEvent : UnityEngine.Events.UnityEvent<bool> { }

    public class Constants
    {
        /// <summary>
        /// Sentinels that mark a missing value: -1 for preferences and int.MinValue for ints.
        /// </summary>
        internal static readonly int VALUE_PREF_NULL = -1;
        internal static readonly int VALUE_INT_NULL = int.MinValue;


    }

    public class Util
    {
        internal static string getPlatform()
        {

            return "android";
        }

        internal static string getRegion(){
        
            string code = PreciseLocale.GetRegion();
            
            // Only a code of exactly two ASCII letters is accepted and upper-cased, so "us"
            // becomes "US". Anything else falls back to "ZZ".
            string pattern = @"^[A-Za-z]{2}$";
            if(Regex.IsMatch(code, pattern)){
                code = code.ToUpper();
            }else{
                code = "ZZ";
            }

            return code;
        }

        internal static ScreenOrientation getScreenOrientation()
        {
            // Defaults to VERTICAL, so any orientation not listed below, such as AutoRotation, is
            // treated as portrait.
            var ret = ScreenOrientation.VERTICAL;

            switch(Screen.orientation) {
                case UnityEngine.ScreenOrientation.LandscapeLeft:
                ret = ScreenOrientation.HORIZONTAL;
                break;
                case UnityEngine.ScreenOrientation.LandscapeRight:
                ret = ScreenOrientation.HORIZONTAL;
                break;
                case UnityEngine.ScreenOrientation.Portrait:
                ret = ScreenOrientation.VERTICAL;
                break;
                case UnityEngine.ScreenOrientation.PortraitUpsideDown:
                ret = ScreenOrientation.VERTICAL;
                break;
            }
            return ret;
        }

        internal static void goMarket(string marketUrl)
        {
        }
    }
}    
