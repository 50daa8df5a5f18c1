/*
 * Unit tests for the panel (UIC), view (RootViewController) and AlertView classes, run on
 * GameObjects built directly in code rather than in a scene. Recording subclasses append each hook
 * call, together with whether the object was active at that moment, to a shared list. The tests
 * compare that list with the expected order. Player is reset in every test's constructor and moved
 * forward one frame or a span of time to let Unity-side work happen. Parallel runs are switched
 * off for the assembly, so no two tests use Player at the same time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Records the order in which the game's panel classes call their hooks.
    public class RecordingUIC : UIC
    {
        public List<string> Log;
        /// <summary>
        /// Logging activeSelf at each hook shows whether the panel was activated before OnEnter and
        /// deactivated after OnExit.
        /// </summary>
        protected override void OnEnter() { Log.Add(name + ".OnEnter:" + gameObject.activeSelf); }
        protected override void OnExit() { Log.Add(name + ".OnExit:" + gameObject.activeSelf); }
    }

    public class RecordingController : UIController
    {
        public List<string> Log;
        public override void ViewWillAppear() { Log.Add(name + ".WillAppear:" + gameObject.activeSelf); }
        public override void ViewDidAppear() { Log.Add(name + ".DidAppear:" + gameObject.activeSelf); }
        public override void ViewWillDisAppear() { Log.Add(name + ".WillDisAppear:" + gameObject.activeSelf); }
        public override void ViewDidDisAppear() { Log.Add(name + ".DidDisAppear:" + gameObject.activeSelf); }
    }

    public class RecordingRoot : RootViewController
    {
        /// <summary>
        /// Makes RequireSwitchView callable from the tests.
        /// </summary>
        public void Switch(UIController next) { RequireSwitchView(next); }
    }

    public class UiFrameworkTests
    {
        public UiFrameworkTests() { Player.Reset(); }

        /// <summary>
        /// Creates a GameObject with the given name under parent and returns the newly added
        /// component T.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        [Fact]
        public void SwitchUICToExitsTheCurrentPanelBeforeEnteringTheNext()
        {
            List<string> log = new List<string>();
            // A concrete UIC serves as the parent that switches between A and B.
            UIC root = new GameObject("Root").AddComponent<UIC_2_BattleConfig>();
            RecordingUIC a = Child<RecordingUIC>(root.gameObject, "A");
            RecordingUIC b = Child<RecordingUIC>(root.gameObject, "B");
            a.Log = b.Log = log;
            b.gameObject.SetActive(false);

            root.SwitchUICTo(a);
            root.SwitchUICTo(b);
            // Switching to the panel that is already current logs nothing; the expected log has
            // only three entries.
            root.SwitchUICTo(b);

            // A exits while still active and B enters already active.
            Assert.Equal(new[] { "A.OnEnter:True", "A.OnExit:True", "B.OnEnter:True" }, log);
            Assert.False(a.gameObject.activeSelf);
            Assert.Same(b, root.CurrUIC);
            Assert.Same(a, root.LastUIC);
            // The root tracks the previous panel, and so does the panel that was entered.
            Assert.Same(a, b.LastUIC);
            Assert.Same(root, b.Parent);
        }

        [Fact]
        public void RequireSwitchViewEndsTheCurrentViewBeforeShowingTheNext()
        {
            List<string> log = new List<string>();
            RecordingRoot root = new GameObject("Root").AddComponent<RecordingRoot>();
            RecordingController a = Child<RecordingController>(root.gameObject, "A");
            RecordingController b = Child<RecordingController>(root.gameObject, "B");
            a.Log = b.Log = log;
            b.gameObject.SetActive(false);

            root.Switch(a);
            // Discards the entries from showing A, so only the switch from A to B is checked.
            log.Clear();
            // Switching to null adds nothing to the log; A stays current until B replaces it.
            root.Switch(null);
            root.Switch(b);

            // A is deactivated between its two disappear hooks, and B is activated between its two
            // appear hooks.
            Assert.Equal(new[] { "A.WillDisAppear:True", "A.DidDisAppear:False", "B.WillAppear:False", "B.DidAppear:True" }, log);
        }

        static AlertView Alert(List<string> log, float disAppearTime)
        {
            // Builds the child objects AlertView uses by hand, with the button names that the
            // click test targets.
            GameObject go = new GameObject("AlertView");
            AlertView view = go.AddComponent<AlertView>();
            view.mTitleLabel = Child<UILabel>(go, "Title");
            view.mContentLabel = Child<UILabel>(go, "Content");
            view.mButtonGrid = Child<UIGrid>(go, "Buttons");
            view.mButtonObj = view.mButtonGrid.gameObject;
            view.mOkButton = Child<BoxCollider>(view.mButtonObj, "ButtonOk").gameObject;
            view.mCancelButton = Child<BoxCollider>(view.mButtonObj, "ButtonCancel").gameObject;
            // Ok and cancel each append their word to the log. The last argument is the time after
            // which the view closes by itself.
            view.InitWithData("title", "content", true, () => log.Add("ok"), true, () => log.Add("cancel"), disAppearTime);
            // Runs one frame so the view finishes setting itself up before the test uses it.
            Player.Frame();
            return view;
        }

        [Fact]
        public void AlertViewRoutesClicksOnItsNamedButtonsThroughInitEvent()
        {
            List<string> log = new List<string>();
            AlertView ok = Alert(log, 0);
            Assert.Equal("content", ok.mContentLabel.text);
            // The click goes to the button object itself, and the view maps it to the ok callback.
            ok.mOkButton.SendMessage("OnClick");
            Player.Frame();
            // Unity's == reports a destroyed object as null, so this checks that the click closed
            // the view.
            Assert.True(ok == null);

            AlertView cancel = Alert(log, 0);
            cancel.mCancelButton.SendMessage("OnClick");
            Player.Frame();
            Assert.True(cancel == null);
            // Each button called only its own callback, once.
            Assert.Equal(new[] { "ok", "cancel" }, log);
        }

        [Fact]
        public void AlertViewClosesByItselfAfterItsTimeWithoutCallingBack()
        {
            List<string> log = new List<string>();
            AlertView view = Alert(log, 1f);
            Player.RunFor(0.5f);
            // At 0.5 s of its 1 s time the view is still open.
            Assert.False(view == null);
            Player.RunFor(1f);
            Assert.True(view == null);
            // Closing by time runs neither callback.
            Assert.Empty(log);
        }
    }
}
