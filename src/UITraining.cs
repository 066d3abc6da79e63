/*
 * Plays a training overlay for the current level. It fades the overlay in, cycles the level's
 * sprites, waits, then fades out and returns the in-game menu. When the level changes, any running
 * animation stops and the sprites reload. A level with no sprites hides the overlay at once.
 * Skipping is refused until skip_time seconds have passed since the last level change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UITraining : MonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] Button skipButton;
    [SerializeField] CanvasGroup group;
    [SerializeField] Sprite[] sprites;
    [SerializeField] GameObject inGameMenu;
	[SerializeField] bool usePause = true;


	[Header("Скрывать вначале")]

	[SerializeField] bool isHideInStart = true;
	[Range(0f, 1f), SerializeField] float startAlpha;
	/// <summary>
	/// With startAlpha 0 and a step of 0.05, the fade-in takes 20 steps. At a 0.1-second delay
	/// each, it lasts about two seconds.
	/// </summary>
	[Range(0f, 1f),SerializeField] float startAlphaStep = 0.05f;
	[SerializeField] float startAlphaDeltaTime = 0.1f;

	[Header("Пауза")]
    [SerializeField] float startDelay = 1f;

	[Header("Показ изображений")]
    [SerializeField] float loopDeltaTime = 0.1f;
    [SerializeField] float periodDeltaTime;
    [SerializeField] int periodCount = 1;

	[Header("Пауза")]
    [SerializeField] float finishDelay = 1f;
	
	[Header("Скрывать в конце")]

	[SerializeField] bool isHideInFinish = true;
	[SerializeField] float finishAlphaStep = 0.05f;
	[SerializeField] float finishAlphaDeltaTime = 0.1f;

	[SerializeField] float skip_time = 3f;

	float timer;
	float realTime;

	public bool isClosing = false;

	void Update()
	{
		realTime = Time.realtimeSinceStartup;
		// The timer is clamped at skip_time, so it acts as a "skip allowed" flag once it reaches
		// the limit.
		timer =  Mathf.Clamp(timer + Time.deltaTime, 0, skip_time);
	}

    void OnEnable()
    {
        GameController.ActionUpdateCurrId += HandleUpdateCurrId;
        HandleUpdateCurrId(GameController.CurrPackId, GameController.CurrLevelId);
    }

    void OnDisable()
    {
        GameController.ActionUpdateCurrId -= HandleUpdateCurrId;
    }


    /// <summary>
    /// A level change cancels any running animation and loads that level's sprites; none hides the
    /// overlay and brings back the in-game menu.
    /// </summary>
    void HandleUpdateCurrId(int? arg1, int? arg2)
    {
        timer = 0;
        // Both coroutines are started by name, so StopAllCoroutines cancels a fade-in or fade-out
        // in progress.
        StopAllCoroutines();       
		isClosing = false;

		if(arg1 != null && arg2 != null)
        	sprites = TrainingInfo.Get(arg1.Value, arg2.Value);
		else
			sprites = new Sprite[0];

        if (sprites.Length > 0)
        {
            
            StartCoroutine("SpriteAnimationCoroutine");
        }
        else
        {
            group.alpha = 0;
            inGameMenu.SetActive(true);
        }
    }

    IEnumerator SpriteAnimationCoroutine ()
    {
        skipButton.interactable = true;
        inGameMenu.SetActive(false);

		image.sprite = sprites[0];
		if(isHideInStart)
		{
	        group.alpha = startAlpha;
	        while (true)
	        {
	            group.alpha = Mathf.Clamp(group.alpha + startAlphaStep, 0f, 1f);
	            yield return new WaitForSeconds(startAlphaDeltaTime);
	            // Exact comparison works because Clamp returns exactly 1 once the sum reaches or
	            // exceeds it.
	            if (group.alpha == 1)
	            {
	                break;    
	            }
	        }
		}
		else
		{
			group.alpha = 1;
		}
        yield return new WaitForSeconds(startDelay);
		// показ
        for (int k = 0; k < periodCount; k++)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                image.sprite = sprites[i];
                yield return new WaitForSeconds(loopDeltaTime);
            }
            yield return new WaitForSeconds(periodDeltaTime);
        }

        yield return new WaitForSeconds(finishDelay);
		// The final Skip is still subject to the skip_time check.
		Skip();
    }

	public void Skip()
	{
		// With the default of 3, a skip pressed 2 seconds after the level change does nothing.
		if(timer < skip_time)
			return;
		StopAllCoroutines();
		skipButton.interactable = false;
		// isClosing stops a second press from starting another fade-out while one is running.
		if (!isClosing)
			StartCoroutine("CloseCoroutine");
	}

	IEnumerator CloseCoroutine()
	{
		isClosing = true;
			if(isHideInFinish)
			{
		        while (true)
		        {
		            group.alpha = Mathf.Clamp(group.alpha - finishAlphaStep, 0f, 1f);
		            yield return new WaitForSeconds(finishAlphaDeltaTime);
		            if (group.alpha == 0)
		            {
		                break;
		            }
		        }
			}
        // Alpha is forced to 0 even when the fade-out is turned off.
        group.alpha = 0;
        inGameMenu.SetActive(true);
        if (TrainingInLevel.i != null)
            TrainingInLevel.i.ShowIfNeed();
	}

}
