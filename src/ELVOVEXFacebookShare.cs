/*
 * Opens the Facebook share dialog with a fixed link, title and description, and passes a callback
 * that ignores the result.
 */
using System;

using UnityEngine;

using Facebook.Unity;


public class ELVOVEXFacebookShare {

	public ELVOVEXFacebookShare () {

	}

	public void ShareLink(){
		FacebookDelegate<IShareResult> callback = PostCallBack;
		FB.ShareLink (
			new Uri ("http://www.studio.example/app/1word/"),
			"Triangle",
			"Please play with Triangle !",
			callback: callback
		);

	}

	private void PostCallBack(IShareResult result){

	}

}
