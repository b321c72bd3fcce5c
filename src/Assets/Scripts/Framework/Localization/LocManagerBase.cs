using UnityEngine;


enum GAME_TEXT 
{ // 게임내에 보이는 말, 타이틀, title같은게 여기에 들어간다
	setting_title,
	setting_language,
	setting_statistics,
	setting_rate,
	setting_bgm,
	setting_sfx,

	/// <summary>
	/// Keep MAX last; its value equals the number of text keys above it.
	/// </summary>
	MAX,
}


// XML을 파싱하는 부분만 다르고 로컬라이징 처리부분은 동일하다.
abstract class LocManagerBase
{
	internal abstract GameInfo.GAME_NAME GetGameName();

	internal abstract void Init();
	
	internal abstract string GetSoundName(int kind);

	internal abstract string GetText(int kind, GAME_TEXT key);

	~LocManagerBase()
	{
	}
}
