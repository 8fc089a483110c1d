using UnityEngine;
public class NativeRateUS
{
    public string title;
	public string message;
	public string yes;
	public string later;
	public string no;
	public string appLink;

	public void SetAppLink(string _appLink){
		appLink = _appLink;
	}


	#if UNITY_IOS
	public void InitRateUS()
	{
		RateUs.ShowRateUsPopup(title, message, yes, later, no, appLink);
	}
	#else
	public void InitRateUS()
	{
        RateUsManager.ShowRateUsPopup(appLink);
    }
    #endif

}
