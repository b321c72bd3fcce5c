/*
 * Drives the client from boot through xUnit facts. Each fact is wrapped in a using block so the
 * Client harness is disposed after its checks. Run advances simulated time before any check that
 * depends on frames or timers. The facts cover the starting state and its localised login page,
 * state changes, language switching, the tips page's timeout, looping sounds, and how the
 * coroutine wrapper hands back a result or an error. Answer and Fails are the coroutines fed to
 * that wrapper.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start: Boot, the state machine, the page manager, the texts, the tips page, the coroutine host and the sounds.
public class StartTests
{
    [Fact]
    public void StartReachesTheLoginStateWithItsLocalisedPage()
    {
        using (new Client())
        {
            // No Run is called first, so constructing Client alone has to land in the login state
            // with its page built.
            Assert.Equal("CStateLogin", UpdateManager.CurState);
            Assert.NotNull(UIManager.GetPage(UIManager.UIPageType_Login));
            Assert.Equal("Login", Client.Text("mLoginButton/Label"));
            Assert.Equal("Welcome to the Plaza", Client.Text("Title"));
        }
    }

    [Fact]
    public void AStateChangeClosesTheOldStatesPageAndTheLoginStateOpensItAgain()
    {
        using (var client = new Client())
        {
            // Both values are saved before the round trip, so the reopened form shows which of the
            // two it restores.
            PlayerPrefs.SetString(PrefsKey.ACCOUNT, "player1");
            PlayerPrefs.SetString(PrefsKey.PASSWORD, "secret");
            UpdateManager.ChangeState("CStateHome", false);
            // The state change needs a frame of simulated time before the login page is gone.
            client.Run(0.1f);
            Assert.Null(Client.Find("UILoginPage"));
            UpdateManager.ChangeState("CStateLogin", false);
            client.Run(0.1f);
            Assert.NotNull(Client.Find("UILoginPage"));
            // the saved account fills the form again; a password left on the device is not read back
            Assert.Equal("player1", Client.Find("mAccountInput").GetComponent<InputField>().text);
            Assert.Equal("", Client.Find("mPasswordInput").GetComponent<InputField>().text);
        }
    }

    [Fact]
    public void ALocalisedLabelFollowsTheLanguage()
    {
        using (var client = new Client())
        {
            LocManager.GetInstance().SetLanguage("TH");
            // There is no Run between SetLanguage and the read, so the label must change within
            // the SetLanguage call.
            Assert.Equal("เข้าสู่ระบบ", Client.Text("mLoginButton/Label"));
            LocManager.GetInstance().SetLanguage("IN");
            Assert.Equal("Masuk", Client.Text("mLoginButton/Label"));
        }
    }

    [Fact]
    public void TheTipsPageClosesAfterItsTime()
    {
        using (var client = new Client())
        {
            // The page is given 2 seconds. The first check falls 0.5 s before that deadline and
            // the second 0.5 s after it, at 2.5 s in all.
            UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage("hello", 2f);
            client.Run(1.5f);
            Assert.NotNull(UIManager.GetPage(UIManager.GetTipsPageType()));
            client.Run(1f);
            Assert.Null(UIManager.GetPage(UIManager.GetTipsPageType()));
        }
    }

    [Fact]
    public void StoppingAllSoundsEndsTheirLoopsSoThatTheNextLoopStopsWhenItIsStopped()
    {
        using (var client = new Client())
        {
            SoundManager sound = SoundManager.GetInstance();
            sound.PlayLoopSoundByKey(SOUND_IDX_LIST.SND_UI_GAME_ANNONCE);
            // Stopping everything between two plays of the same loop is the case under test. The
            // second loop must still play, and then StopLoopSound must stop it.
            sound.StopAllSounds();
            sound.PlayLoopSoundByKey(SOUND_IDX_LIST.SND_UI_GAME_ANNONCE);
            client.Run(0.5f);
            // The sounds play on AudioSource components of the Boot object, so the check looks
            // there.
            Assert.Contains(GameObject.Find("Boot").GetComponents<AudioSource>(), s => s.loop && s.isPlaying && s.clip.name == "SND_UI_GAME_ANNONCE");
            sound.StopLoopSound();
            Assert.DoesNotContain(GameObject.Find("Boot").GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "SND_UI_GAME_ANNONCE" && s.isPlaying);
        }
    }

    static IEnumerator Answer(int value)
    {
        // One frame plus one second passes before the result is yielded. At 0.5 s got is still
        // null, and after 1.5 s it holds 42.
        yield return null;
        yield return new WaitForSeconds(1f);
        // Yielding a CoroutineResult is how the wrapped coroutine reports its value to the
        // callback.
        yield return new CoroutineWrapper<int>.CoroutineResult { result = value };
    }

    static IEnumerator Fails()
    {
        yield return null;
        // The exception comes after the first frame. The wrapper is expected to report its message
        // in strErrMsg rather than let it escape.
        throw new System.InvalidOperationException("broken");
    }

    [Fact]
    public void CoroutinerRunsAWrappedCoroutineAndHandsBackItsResultOrItsError()
    {
        using (var client = new Client())
        {
            CoroutineWrapper<int>.CoroutineResult got = null, failed = null;
            URUtil.Coroutiner.StartCor(CoroutineWrapper<int>.wrapperCoroutine(Answer(42), r => got = r));
            URUtil.Coroutiner.StartCor(CoroutineWrapper<int>.wrapperCoroutine(Fails(), r => failed = r));
            client.Run(0.5f);
            Assert.Null(got);
            client.Run(1f);
            Assert.Equal(42, got.result);
            Assert.Equal("broken", failed.strErrMsg);
        }
    }
}
