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
		if (list.Count == 0 || NetManager.GetConnectStatus() != my.enConnectStatus_DisConnected)
		{
			yield break;
		}
		config.ip_data.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			config.ip_data.Add(new IPData { ip = list[i]["ip"].Value, port = list[i]["port"].AsInt });
		}
		ConnectToServer(config.ip_data[0].ip, config.ip_data[0].port);
	}

	public string GetUUID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
