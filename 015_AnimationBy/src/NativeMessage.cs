using UnityEngine;

public partial class NativeMessage {
	
	private void init(string title, string message, string ok) {
		#if UNITY_IOS
		NativeMessage._init(title, message, ok);
		#endif
		#if UNITY_ANDROID
		NativeAndroid.NativeDialog.nativeDialog(title, message, ok);
		#endif
	}
}
