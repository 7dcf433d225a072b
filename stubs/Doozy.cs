// Stand-in for Doozy UI (Doozy.Engine, Doozy.Engine.UI, Doozy.Engine.Extensions): only what the game's
// scripts call. Events and sounds are recorded in the Host's log; loop animations only record their state.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Doozy.Engine
{
    public static class GameEventMessage
    {
        public static void SendEvent(string gameEvent) => Host.Log.Add("event " + gameEvent);
    }
}

namespace Doozy.Engine.Extensions
{
    /// <summary>The game imports this namespace but calls none of its extensions.</summary>
    static class Unused
    {
    }
}

namespace Doozy.Engine.UI
{
    public class UIButton : MonoBehaviour
    {
        public bool Interactable = true;
        public float StartAlpha = 1;
        public readonly UIButtonBehavior OnClick = new UIButtonBehavior();
        public readonly LoopAnimation NormalLoopAnimation = new LoopAnimation();
        public CanvasGroup CanvasGroup => GetComponent<CanvasGroup>();

        public void UpdateStartAlpha() => StartAlpha = CanvasGroup.alpha;
        public void StartNormalLoopAnimation() => NormalLoopAnimation.IsPlaying = true;
        public void StopNormalLoopAnimation() => NormalLoopAnimation.IsPlaying = false;

        /// <summary>The player's click: nothing while not interactable, else its sound and its listeners.</summary>
        public void Click()
        {
            if (!Interactable)
            {
                return;
            }
            if (OnClick.OnTrigger.SoundData.SoundName != null)
            {
                Host.Log.Add("sound " + OnClick.OnTrigger.SoundData.SoundName);
            }
            OnClick.OnTrigger.Event.Invoke();
        }
    }

    public class UIButtonBehavior
    {
        public readonly UIAction OnTrigger = new UIAction();
    }

    public class UIAction
    {
        public readonly SoundData SoundData = new SoundData();
        public readonly UnityEvent Event = new UnityEvent();
    }

    public class SoundData
    {
        public string DatabaseName, SoundName;

        public SoundData SetDatabaseName(string databaseName)
        {
            DatabaseName = databaseName;
            return this;
        }

        public SoundData SetSoundName(string soundName)
        {
            SoundName = soundName;
            return this;
        }
    }

    public class LoopAnimation
    {
        public bool IsPlaying;
    }

    public class UIToggle : Toggle
    {
        public bool IsOn { get => isOn; set => isOn = value; }
        public bool Interactable { get => interactable; set => interactable = value; }
    }
}
