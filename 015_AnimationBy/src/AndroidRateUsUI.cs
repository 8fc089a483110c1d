/*
 * Runs a star-rating popup. Show opens it, stores the app link and an optional callback, and plays
 * the opening animation. OnStarClick fills the stars up to the clicked index. Each button's click,
 * wired in Awake, starts HideAsync with that same index. HideAsync closes the popup with timed
 * animations and then calls the callback. Only the fifth star (index 4) also turns off future
 * prompts and opens the app link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Zenject;

public class AndroidRateUsUI : MonoBehaviour
{
    [SerializeField]
    GameObject m_root;
    [SerializeField]
    List<Button> m_buttons;
    [SerializeField]
    Sprite m_fillStar;
    [SerializeField]
    Sprite m_emptyStar;
    [SerializeField]
    GameObject m_stars;
    [SerializeField]
    GameObject m_noThanks;
    [SerializeField]
    GameObject m_text;
    [SerializeField]
    GameObject m_thankYou;
    [SerializeField]
    Animator m_animator;
    [SerializeField]
    GameObject m_glow;

    [Inject]
    AudioManager m_audioManager;

    /// <summary>
    /// Both are set by Show and read by HideAsync when the popup closes; the callback may be null,
    /// hence the null-conditional calls.
    /// </summary>
    string m_appLink;
    Action m_callback;

    void Awake()
    {
        for (int i = 0; i < m_buttons.Count; i++)
        {
            m_buttons[i].onClick.RemoveAllListeners();
            // Copies the loop index so each listener keeps its own value; capturing i directly
            // would give every listener the final value of i.
            int currentIndex = i;
            m_buttons[i].onClick.AddListener(() =>
            {
                StartCoroutine(HideAsync(currentIndex));
                m_audioManager.TryPlaySound(SoundName.ButtonClick);
            });
        }
    }

    /// <summary>
    /// Шоу попапа
    /// </summary>
    /// <param name="appLink"></param>
    /// <param name="callback"></param>
    public void Show(string appLink, Action callback = null)
    {
        m_root.SetActive(true);
        m_callback = callback;
        m_appLink = appLink;
        m_animator.Play("Show", 0, 0);
        m_audioManager.TryPlaySound(SoundName.ButtonClick);
    }


    /// <summary>
    /// Скрыть попап
    /// </summary>
    void Hide()
    {
        m_root.SetActive(false);
        m_callback?.Invoke();
    }

    /// <summary>
    /// клик не
    /// </summary>
    public void OnNoButtonClick()
    {
        m_animator.Play("Hide", 0, 0);
        m_audioManager.TryPlaySound(SoundName.ButtonClick);
    }


    public void OnStarClick(int index)
    {
        for (int i = 0; i < m_buttons.Count; i++)
        {
            // Fills every star up to and including the clicked one, e.g. index 2 fills buttons 0,
            // 1 and 2 and empties the rest.
            m_buttons[i].GetComponent<Image>().sprite = i <= index ? m_fillStar : m_emptyStar;
        }

        // Below the top rating, all buttons are locked so the choice can't change; at index 4 they
        // stay interactive and the glow and rating text appear instead.
        if (index < 4)
        {
            for (int i = 0; i < m_buttons.Count; i++)
            {
                m_buttons[i].interactable = false;
            }
        }

        if (index >= 4)
        {
            m_glow.SetActive(true);
            m_text.GetComponent<Text>().text = LocalizationManager.GetTranslation("DISPLAY_RATE");
        }
        m_animator.Play("Stars", 0, 0);
        m_audioManager.TryPlaySound(SoundName.ButtonClick);
    }

    System.Collections.IEnumerator HideAsync(int index)
    {
        if (index == 4) // оценка 5 звезд
        {
            // Если пользователь оценил на 5 звезд сохранение в плеер преф false
            // Для того что бы диалоговое окно RateUs не вызывалось при запуске приложения
            // Для того что бы диалоговое окно RateUs не вызывалось при запуске приложения через RateUsManager
            RateUsManager.IsRateUsAvailable = false;
            // The waits of 1, 1.9 and 0.39 seconds give about 3.29 seconds for the thank-you and
            // closing animations before the popup is deactivated.
            yield return new WaitForSeconds(1f);

            m_animator.Play("Stars");
            m_noThanks.SetActive(false);
            m_thankYou.SetActive(true);
            yield return new WaitForSeconds(1.9f);

            m_animator.Play("Hide2");
            yield return new WaitForSeconds(.39f);

            m_root.SetActive(false);
            // The callback runs before the app link is opened.
            m_callback?.Invoke();
            Application.OpenURL(m_appLink);
        }
        else
        {
            m_animator.Play("HideStars");
            yield return new WaitForSeconds(.1f);

            m_root.SetActive(false);
            m_callback?.Invoke();
            yield break;
        }
    }
}
