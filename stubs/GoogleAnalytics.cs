// Stand-in for Google Analytics for Unity (GoogleAnalyticsV3): starting a session does nothing here.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() { }
}
