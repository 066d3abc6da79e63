/*
 * Builds single UI components on fresh scene objects and checks their runtime behaviour. The cases
 * covered are scroll snapping and auto scrolling, scroll-driven alpha, colour and sprite
 * cross-fades, and time-curve fades that end by removing their objects. They also cover an FPS
 * text, screen-size events, a root kept across scene loads, and two price-string helpers.
 * Components are created inactive, given their private fields through SceneBuilder, and then
 * activated. Time is moved forward with Host's frame and second steps before the assertions.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

public class UIEffectsTests
{
    // The component on a new object as a scene holds it: a Type adds that component, name/value pairs set fields.
    static T Make<T>(GameObject parent, params object[] fields) where T : Component
    {
        var component = Add<T>(parent, typeof(T).Name, false);
        // Entries are read left to right. A Type stands alone and adds that component, and any
        // other entry must be a string field name whose value is the next entry. The ++i skips
        // over that value, so "allTime", 3f sets one field.
        for (int i = 0; i < fields.Length; i++)
        {
            if (fields[i] is Type type) component.gameObject.AddComponent(type);
            else Set(component, (string)fields[i], fields[++i]);
        }
        // Activation comes last, so the component's start-up code already sees every field set
        // above.
        component.gameObject.SetActive(true);
        return component;
    }

    [Fact]
    public void ScrollSnapsToTheNearestStepAndAFlingMovesOnByOne()
    {
        GameRun.Launch(() =>
        {
            // Five steps put the snap points at 0, 0.25, 0.5, 0.75 and 1.
            var rect = Make<FixedScrollRect>(null, "horizontalSteps", 5, "minHorizontalSpeed", 0.01f);
            Host.Frames(2);
            rect.horizontalNormalizedPosition = 0.3f;
            // Ending a drag at 0.3 snaps to the nearest point, 0.25, which is step 1.
            rect.OnEndDrag(new PointerEventData());
            Host.Frames(5);
            Assert.Equal(0.25f, rect.horizontalNormalizedPosition);
            Assert.Equal(1, rect.CurrHorizontalStep);

            // A new drag that moves from 0.25 to 0.27 is expected to count as a fling. The scroll
            // goes on to the next step, 0.5, instead of snapping back.
            rect.OnBeginDrag(new PointerEventData());
            rect.OnEndDrag(new PointerEventData());
            rect.horizontalNormalizedPosition = 0.27f;
            Host.Frames(20);
            Assert.Equal(0.5f, rect.horizontalNormalizedPosition);
            Assert.Equal(2, rect.CurrHorizontalStep);
        });
    }

    [Fact]
    public void AutoScrollMovesByStepsUntilADragStopsIt()
    {
        GameRun.Launch(() =>
        {
            var scroll = Add<AutoMovingScroll>(null, "Auto", false);
            // Only horizontal auto scrolling is enabled, in steps of 0.25. The fields are set
            // while the object is inactive, so the scroll starts with them.
            var horizontal = Get<AutoMovingScroll.AutoMovingScrollRectParameters>(scroll, "horizontalParameters");
            horizontal.use = true;
            horizontal.step = 0.25f;
            scroll.gameObject.SetActive(true);
            Host.Seconds(0.15f);
            Assert.Equal(0.5f, scroll.horizontalNormalizedPosition);
            // A drag stops the auto scroll, and the position stays at 0.5 for the next half
            // second.
            scroll.OnBeginDrag(new PointerEventData());
            Host.Seconds(0.5f);
            Assert.Equal(0.5f, scroll.horizontalNormalizedPosition);
        });
    }

    [Fact]
    public void ScrollPositionDrivesAlphaColourAndSpriteCrossFade()
    {
        GameRun.Launch(() =>
        {
            // Alphas spread evenly over the scroll range: 0 at 0, 1 at 0.5 and 0 at 1. At 0.25 the
            // alpha is therefore halfway, 0.5. The group is expected to be non-interactable at
            // alpha 0 and interactable once visible.
            var group = Make<UIColorAnimatedGroupScrollRect>(null, "alphas", new[] { 0f, 1f, 0f });
            var canvas = group.GetComponent<CanvasGroup>();
            Assert.False(canvas.interactable);
            Get<ScrollRect>(group, "rect").horizontalNormalizedPosition = 0.25f;
            Assert.Equal(0.5f, canvas.alpha, 3);
            Assert.True(canvas.interactable);

            // Black to white across the range gives a green of 0.5 at the midpoint.
            var image = Make<UIColorAnimatedScrollRect>(null, typeof(Image), "colors", new[] { new Color(0f, 0f, 0f, 1f), Color.white });
            Get<ScrollRect>(image, "rect").horizontalNormalizedPosition = 0.5f;
            Assert.Equal(0.5f, image.GetComponent<Image>().color.g, 3);

            // With two sprites, image1 shows fully at 0 and hands over to image2 at 1. With three
            // sprites, 0.25 lies halfway between the first sprite at 0 and the second at 0.5, so
            // each image has alpha 0.5.
            var sprites = Make<SpriteAnimatedImageBase>(null, "sprites", new Sprite[2]);
            Func<float> first = () => Get<Image>(sprites, "image1").color.a;
            Assert.Equal(1f, first());
            Get<ScrollRect>(sprites, "rect").horizontalNormalizedPosition = 1f;
            Assert.Equal((0f, 1f), (first(), Get<Image>(sprites, "image2").color.a));

            var three = Make<SpriteAnimatedImageBase>(null, "sprites", new Sprite[3]);
            Get<ScrollRect>(three, "rect").horizontalNormalizedPosition = 0.25f;
            Assert.Equal((0.5f, 0.5f), (Get<Image>(three, "image1").color.a, Get<Image>(three, "image2").color.a));
        });
    }

    [Fact]
    public void SplashAndFadingTextFollowTheirCurveThenRemoveThemselves()
    {
        GameRun.Launch(() =>
        {
            var colors = new[] { new Color(0f, 0f, 0f, 1f), Color.white };
            // The splash curve rises to 1 at 0.9 s and falls back to 0 at 1.8 s. At 1.05 s it is
            // still near its peak, so the colour is expected to be past 0.8 toward white.
            var splash = Make<UIShowAndHide>(null, typeof(Image), "colors", colors, "allTime", 3f, "deltaTime", 0.1f,
                "xs", new[] { 0f, 0.9f, 1.8f }, "ys", new[] { 0f, 1f, 0f });
            // The text curve goes from 1 to 0, so the text starts near the second colour, white.
            var text = Make<UIColorAnimatedTextByTime>(null, typeof(Text), "colors", colors, "allTime", 1f, "deltaTime", 0.1f,
                "xs", new[] { 0f, 1f }, "ys", new[] { 1f, 0f });
            Assert.Equal(colors[0], splash.GetComponent<Image>().color);
            Assert.True(text.GetComponent<Text>().color.g > 0.9f);

            Host.Seconds(1.05f);
            Assert.True(splash.GetComponent<Image>().color.g > 0.8f);
            Host.Seconds(1.1f);
            // Both objects are expected to have destroyed themselves by about 2.15 s, and Unity's
            // == reports a destroyed object as null.
            Assert.True(splash == null && text == null);
        });
    }

    [Fact]
    public void FpsCounterShowsFramesPerSecond()
    {
        GameRun.Launch(() =>
        {
            var fps = Make<UIfps>(null);
            // Just over half a second of frames is expected to produce the reading 50.
            Host.Seconds(0.51f);
            Assert.Equal("50", Get<Text>(fps, "fpsText").text);
        });
    }

    [Fact]
    public void ScreenEventsReachTheParentSizeFitter()
    {
        GameRun.Launch(() =>
        {
            var camera = Child(null, "Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<ScreenEvent>();
            float size = 0f;
            ScreenEvent.OrthographicSizeAction += value => size = value;
            var parent = Child(null, "Parent").AddComponent<RectTransform>();
            parent.sizeDelta = new Vector2(200f, 100f);
            // Following the parent horizontally with scale 2 makes the width twice the parent's,
            // so 200 gives 400.
            var fitter = Make<ParentSizeFilter>(parent.gameObject, "m_followHorizontal", true, "m_horizontalScale", 2);
            Assert.Equal(400f, fitter.GetComponent<RectTransform>().rect.width);

            parent.sizeDelta = new Vector2(300f, 100f);
            // A screen change and one frame are expected to make ScreenEvent fire. The fitter then
            // reads the parent's new 300 and becomes 600 wide, and the new size of 7 reaches the
            // subscriber.
            Host.SetScreenSize(1920, 1080);
            camera.orthographicSize = 7f;
            Host.Frame();
            Assert.Equal(600f, fitter.GetComponent<RectTransform>().rect.width);
            Assert.Equal(7f, size);
        });
    }

    [Fact]
    public void KeptRootSurvivesSceneLoadsEnablesItsObjectLateAndRemovesDuplicates()
    {
        GameRun.Launch(() =>
        {
            var root = Child(null, "Root", false);
            var keep = root.AddComponent<DontDestroyOnLoad>();
            var early = Child(root, "Early", false);
            // obj is the child to enable later, and time is the delay before it is enabled.
            Set(keep, "obj", Child(root, "Late", false));
            Set(keep, "time", 1f);
            root.SetActive(true);
            // Activating the root shows ordinary children at once but leaves obj inactive until
            // its delay has passed.
            Assert.True(early.activeSelf);
            Assert.False(Get<GameObject>(keep, "obj").activeSelf);

            // After a scene load and the one-second delay, obj is active in its hierarchy, which
            // shows the root survived the load.
            Application.LoadLevel("Next");
            Host.Seconds(1.05f);
            Assert.True(Get<GameObject>(keep, "obj").activeInHierarchy);
            var second = Child(null, "Second", false);
            second.AddComponent<DontDestroyOnLoad>();
            second.SetActive(true);
            // A second DontDestroyOnLoad object is expected to destroy itself, which leaves only
            // the first.
            Assert.True(second == null);
        });
    }

    [Fact]
    public void AnimationSpeedAndPriceCodes()
    {
        GameRun.Launch(() =>
        {
            var animation = Child(null, "Animated", false).AddComponent<Animation>();
            animation.States.Add(new AnimationState());
            // The speed field is expected to be applied to the sibling Animation's state when the
            // object activates.
            Set(animation.gameObject.AddComponent<AnimationBase>(), "speed", 2f);
            animation.gameObject.SetActive(true);
            Assert.Equal(2f, animation.States[0].speed);

            // The ruble sign is replaced by the code RUB, and the leading dollar sign is replaced
            // by the prefix USD.
            Assert.Equal("199,00 RUB", "199,00 \u20BD".RemoveRuble());
            Assert.Equal("USD1.99", "$1.99".RemoveDollar());
        });
    }
}
