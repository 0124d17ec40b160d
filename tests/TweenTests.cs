/*
 * Checks the tween components on bare GameObjects, with a fresh engine for each test. The tests
 * cover a delayed linear scale tween and its backward replay with an onFinished count, an ease-in
 * curve, an X-position tween replayed after its end, and a zero-duration position tween.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TweenTests
	{
		[Fact]
		public void TweenWaitsItsDelayRunsItsDurationEasesAndFinishesOnceEachWay()
		{
			TestHost.ResetEngine();
			GameObject box = new GameObject("box");
			int finished = 0;
			TweenScale tween = TweenScale.Begin(box, 1f, Vector3.one, new Vector3(3f, 3f, 3f), 0.5f, UITweener.Method.Linear);
			tween.onFinished = () => finished++;

			// Scale is still 1 at frame 30 and halfway, at 2, by frame 60. It reaches 3 by frame
			// 92, where onFinished fires once and the component disables itself.
			Player.Step(30);
			Assert.Equal(1f, box.transform.localScale.x, 2);
			Player.Step(30);
			Assert.Equal(2f, box.transform.localScale.x, 1);
			Player.Step(32);
			Assert.Equal(3f, box.transform.localScale.x, 3);
			Assert.Equal(1, finished);
			Assert.False(tween.enabled);

			// Playing backward returns the scale to 1 and fires onFinished a second time.
			tween.Play(false);
			Player.Step(100);
			Assert.Equal(1f, box.transform.localScale.x, 3);
			Assert.Equal(2, finished);

			TweenScale eased = TweenScale.Begin(new GameObject("eased"), 1f, Vector3.zero, Vector3.one, 0f, UITweener.Method.EaseIn);
			Player.Step(30);
			Assert.InRange(eased.transform.localScale.x, 0.2f, 0.4f);
		}

		[Fact]
		public void AnXTweenKeptAfterItsEndPlaysBack()
		{
			TestHost.ResetEngine();
			GameObject box = new GameObject("box");
			TweenPositionX.Begin(box, 0.5f, 0f, 2f, false, UITweener.Method.Linear, null);
			Player.Step(40);
			Assert.Equal(2f, box.transform.position.x, 3);
			box.GetComponent<TweenPositionX>().Play(false);
			Player.Step(40);
			Assert.Equal(0f, box.transform.position.x, 3);
		}

		[Fact]
		public void ZeroDurationPlacesTheEndAtOnce()
		{
			TestHost.ResetEngine();
			GameObject box = new GameObject("box");
			// With a duration of 0, Begin places the object at the end position at once, before
			// any frame is stepped.
			TweenPosition.Begin(box, 0f, new Vector3(4f, 5f, 0f), Vector3.zero);
			Assert.Equal(new Vector3(4f, 5f, 0f), box.transform.position);
		}
	}
}
