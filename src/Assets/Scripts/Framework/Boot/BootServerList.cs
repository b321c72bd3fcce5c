using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

// Boot's start-up half: the UI canvas and the first state, the server list download, the device id.
public partial class Boot
{
	private void CreateTargets()
	{
		UIManager.GetCanvas();
		UpdateManager.ChangeState("CStateLogin", false);
	}

	/// <summary>
	/// Expects {"ip_data":[{"ip":..,"port":..}]} and connects to the first entry only. An error, an
	/// empty list or a client no longer disconnected ends it without connecting.
	/// </summary>
	private IEnumerator GetIpListPost(string url)
	{
		JosnConfigData config = GameManager.GetInstance().GetConfigData();
		string setting = config.serverListUrl;
		if (!string.IsNullOrEmpty(setting))
		{
			url = setting;
		}
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError(url + " : " + www.error);
			yield break;
		}
		JSONArray list = JSON.Parse(www.text)["ip_data"].AsArray;
		if (list.Count == 0 || NetManager.GetConnectStatus() != ConnectStatus.enConnectStatus_DisConnected)
		{
			yield break;
		}
		// the downloaded server is kept apart from the settings' ip_data, which names a configured test server
		ConnectToServer(list[0]["ip"].Value, list[0]["port"].AsInt);
	}

	public string GetUUID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
