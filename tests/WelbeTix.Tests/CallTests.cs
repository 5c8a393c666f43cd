/*
 * Tests the app's registry of active calls and the readable texts for call states and end causes.
 * The registry is a singleton, so each ActiveCallsTests test first ends any call left behind and
 * ends its own call before returning. The SDK answers on a pool thread some time after the call,
 * so results that depend on those answers are polled or waited for, never read at once.
 */
using System;
using System.Threading;
using Vsn.Vccb.Session.Call;
using WelbeTix.Code;
using Xunit;

namespace WelbeTix.Tests
{
    // ActiveCalls is a singleton: its tests run one after the other in this class.
    public class ActiveCallsTests
    {
        /// <summary>
        /// Checks the condition every 50 ms, at most 100 times (about five seconds), then asserts
        /// it once more, so a condition that never turns true fails the test instead of hanging it.
        /// </summary>
        private static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        [Fact]
        public void StartVoipCall_KeepsTheContactAndAllowsOneCallAtATime()
        {
            // Clears state a previous test in this class may have left in the singleton, otherwise
            // StartVoipCall would return null.
            ActiveCalls.Instance.EndAllActiveCalls();
            var contact = new Contact { Name = "Anna" };

            Voip call = ActiveCalls.Instance.StartVoipCall(contact, "+31201234567");

            Assert.Same(call, ActiveCalls.Instance.ActiveVoipCall);
            Assert.Same(contact, call.ClientReference);
            // While a voip call is active, neither a second voip call nor a callback is started;
            // both give null, so the limit is one call across both kinds.
            Assert.Null(ActiveCalls.Instance.StartVoipCall(contact, "+31207654321"));
            Assert.Null(ActiveCalls.Instance.StartCallBackCall("+31612345678", "+31207654321", contact));
            ActiveCalls.Instance.EndAllActiveCalls();
        }

        [Fact]
        public void AnEndedCallIsForgotten()
        {
            ActiveCalls.Instance.EndAllActiveCalls();
            Voip call = ActiveCalls.Instance.StartVoipCall(null, "+31201234567");

            call.End(Voip.EndCauseEnum.Normal);

            // The registry drops the ended call only when the ending is reported back later, so
            // the test polls instead of checking right after End.
            WaitUntil(() => ActiveCalls.Instance.ActiveVoipCall == null);
            // Once forgotten, the slot is free again and a new call to the same number is
            // accepted.
            Assert.NotNull(ActiveCalls.Instance.StartVoipCall(null, "+31201234567"));
            ActiveCalls.Instance.EndAllActiveCalls();
        }

        [Fact]
        public void EndAllActiveCalls_EndsTheCallbackAndForgetsIt()
        {
            ActiveCalls.Instance.EndAllActiveCalls();
            var contact = new Contact { Name = "Bob" };
            Callback call = ActiveCalls.Instance.StartCallBackCall("+31612345678", "+31207654321", contact);
            Assert.Same(call, ActiveCalls.Instance.ActiveCallBackCall);
            Assert.Same(contact, call.ClientReference);

            ActiveCalls.Instance.EndAllActiveCalls();

            // The registry forgets the callback as soon as EndAllActiveCalls returns, but the
            // call's own state reaches StateException only later, hence the wait below.
            Assert.Null(ActiveCalls.Instance.ActiveCallBackCall);
            WaitUntil(() => call.CurrentState == Callback.StateEnum.StateException);
            // The ended-state text is "Ended: " followed by the end cause text, here the one for
            // Normal checked in CallTextTests.
            Assert.Equal("Ended: you ended the call", Misc.CallBackCallStateToReadableString(call));
        }
    }

    public class CallTextTests
    {
        [Fact]
        public void EndCauses_HaveTheirOwnTexts()
        {
            Assert.Equal("busy", Misc.CallEndCauseToReadableString(Voip.EndCauseEnum.EndCauseBusy));
            Assert.Equal("you ended the call", Misc.CallEndCauseToReadableString(Voip.EndCauseEnum.Normal));
            Assert.Equal("no microphone available", Misc.CallEndCauseToReadableString(Voip.EndCauseEnum.CaptureDeviceNotAvailable));
            Assert.Equal("balance too low", Misc.CallBackEndCauseToReadableString(Callback.EndCauseEnum.EndCauseInsufficientCredit));
            Assert.Equal("number does not exist", Misc.CallBackEndCauseToReadableString(Callback.EndCauseEnum.EndCauseNoSuchParty));
            // A Callback that has not been started reads as "Setting up call".
            Assert.Equal("Setting up call", Misc.CallBackCallStateToReadableString(new Callback()));
        }

        [Fact]
        public void CallbackAnnouncement_HasItsText()
        {
            // the text is read when the state is reported, as ActiveCallBackPage does
            string text = null;
            // StateChanged is raised on a pool thread, so the event hands the result back to the
            // test thread.
            var announced = new ManualResetEventSlim();
            var call = new Callback();
            call.StateChanged += (s, e) =>
            {
                // The text is taken inside the handler, while the state is still StatePlayAnnAMsg,
                // because the call may move on before the test thread looks.
                if (call.CurrentState == Callback.StateEnum.StatePlayAnnAMsg)
                {
                    text = Misc.CallBackCallStateToReadableString(call);
                    announced.Set();
                }
            };

            Assert.True(call.Start("+31612345678", "+31207654321", null));
            // Waits up to ten seconds for the announcement state; End then stops the call so it
            // does not keep running after the test.
            Assert.True(announced.Wait(10000));
            call.End();

            Assert.Equal("playing announcement...", text);
        }
    }
}
