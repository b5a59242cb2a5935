/*
 * Plays a slide show and then loads the next scene. Start adds one slide and enters FadeIn. Each
 * Update calls UpdateFlow, which steps through FadeIn, Hold, FadeOut and NextSlide by the seconds
 * since the last GotoFlow, sets currentAlpha and repaints the slide with it. After the last slide
 * nextSceneName loads, and GameSystem.fastIteration jumps straight to "Gate". A press on an
 * interruptable slide sets interruptedByUser, which cuts the current stage short.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Splash : MonoBehaviour
{
    public class Slide
    {
        public enum DisplayMode
        {
            Center,
            Stretch,
            StretchKeepHeight,
        }

        /// <summary>
        /// Durations are seconds of real time, since they are compared with differences of
        /// Time.realtimeSinceStartup.
        /// </summary>
        public DisplayMode displayMode;
        public Texture2D texture;
        public Color backgroundColor = Color.black;
        public float offsetX = 0;
        public float offsetY = 0;
        public float fadeInDuration = 0.5f;
        public float holdDuration = 1.0f;
        public float fadeOutDuration = 0.5f;
        public float delayToNext = 0.0f;
        public bool interruptable = false;
    }

    public enum Flow
    {
        FadeIn,
        Hold,
        FadeOut,
        NextSlide,
    }
    public string nextSceneName = "Gate";
    public List<Slide> slides = new List<Slide>();

    Camera activeCamera;
    UITexture slideTexture;
    Flow flow;
    float flowChangedTime;
    int currentSlide;
    float currentAlpha = 1f;
    bool interruptedByUser;

    void Awake()
    {
        activeCamera = Camera.main;
        slideTexture = GetComponent<UITexture>();
    }

    void Start()
    {
        Helper.SetupResolutionUI_Size(800f, 480f);

        {
            Slide s = new Slide();
            s.texture = Resources.Load("Slides/ci", typeof(Texture2D)) as Texture2D;
            s.backgroundColor = Color.white;
            s.offsetY = -5f;
            s.holdDuration = 1.0f;
            s.interruptable = true;
            slides.Add(s);
        }

        currentAlpha = 1f;
        currentSlide = 0;
        // The first slide starts black; the first FadeIn frame then sets currentAlpha from the
        // elapsed time, close to 0.
        SetSlide(currentSlide, Color.black);

        GotoFlow(Flow.FadeIn);
    }

    private void GotoFlow(Flow newFlow)
    {
        flow = newFlow;
        // Stamps the stage start that elapsedTime measures from; real time is used, so
        // Time.timeScale has no effect.
        flowChangedTime = Time.realtimeSinceStartup;
    }

    private void SetSlide(int slideIndex, Color color)
    {
        if (slideIndex >= slides.Count)
        {
            return;
        }

        Slide slide = slides[slideIndex];

        // image
        slideTexture.mainTexture = slide.texture;
        slideTexture.MakePixelPerfect();
        slideTexture.color = color;

        // camera color
        Color cameraColor = slide.backgroundColor * color.r;
        // The background is scaled by the red channel, which carries currentAlpha, so it fades
        // with the slide: a white background at alpha 0.5 becomes half grey.
        activeCamera.backgroundColor = cameraColor;

        // position
        Vector3 newLocalPosition = transform.localPosition;
        newLocalPosition.x = slide.offsetX;
        newLocalPosition.y = slide.offsetY;
        transform.localPosition = newLocalPosition;
    }

    float elapsedTime
    {
        get
        {
            return Time.realtimeSinceStartup - flowChangedTime;
        }
    }

    void UpdateFlow()
    {
        if (currentSlide >= slides.Count)
        {
            Application.LoadLevel(nextSceneName);
            return;
        }

        Slide slide = slides[currentSlide];

        float t = 0f;

        switch (flow)
        {
            case Flow.FadeIn:
                if (slide.fadeInDuration > 0f)
                {
                    // Example: fadeInDuration 0.5 with 0.25 seconds elapsed gives t 0.5 and alpha
                    // 0.5. A duration of 0 goes straight to full brightness.
                    t = elapsedTime / slide.fadeInDuration;
                }
                else
                {
                    t = 1f;
                }

                if (t >= 1f)
                {
                    currentAlpha = 1f;
                    GotoFlow(Flow.Hold);
                }
                else
                {
                    currentAlpha = t;
                }
                break;

            case Flow.Hold:
                if (elapsedTime >= slide.holdDuration
                    || interruptedByUser
                    )
                {
                    // The hold's end fades the slide out; a tap cuts it at once.
                    GotoFlow(interruptedByUser ? Flow.NextSlide : Flow.FadeOut);
                }
                break;

            case Flow.FadeOut:
                if (slide.fadeOutDuration > 0f)
                {
                    t = elapsedTime / slide.fadeOutDuration;
                }
                else
                {
                    t = 1f;
                }

                if (t >= 1f)
                {
                    currentAlpha = 0f;
                    GotoFlow(Flow.NextSlide);
                }
                else
                {
                    // Mirror of FadeIn: 0.125 seconds into a 0.5 second fade-out gives alpha 0.75.
                    currentAlpha = 1f - t;
                }
                break;

            case Flow.NextSlide:
                if (elapsedTime >= slide.delayToNext
                    || interruptedByUser
                    )
                {
                    GotoFlow(Flow.FadeIn);

                    // After a tap, every consecutive interruptable slide from the current one is
                    // skipped. With the single slide built in Start, currentSlide reaches Count
                    // and the next frame loads the scene.
                    if (interruptedByUser)
                    {
                        while (currentSlide < slides.Count && slides[currentSlide].interruptable)
                        {
                            ++currentSlide;
                        }
                    }
                    else
                    {
                        ++currentSlide;
                    }
                }
                break;
        }

        // Red, green and blue all take currentAlpha while alpha stays 1 from Color.black, so
        // fading darkens the slide rather than making it transparent.
        if (currentSlide < slides.Count)
        {
            Color newColor = Color.black;

            newColor.r = currentAlpha;
            newColor.g = currentAlpha;
            newColor.b = currentAlpha;

            SetSlide(currentSlide, newColor);
        }
    }

    void OnPress(bool pressed)
    {
        // A tap skips the slide only where it is interruptable.
        if (pressed && currentSlide < slides.Count && slides[currentSlide].interruptable)
        {
            interruptedByUser = true;
        }
    }

    void Update()
    {
        // While fastIteration is set, the splash never runs and "Gate" is loaded instead.
        if (GameSystem.fastIteration)
        {
            Application.LoadLevel("Gate");
            return;
        }
        UpdateFlow();
    }
}
