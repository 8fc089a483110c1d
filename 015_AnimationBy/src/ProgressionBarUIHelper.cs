/*
 * Builds a segmented progression bar and animates it as progress values arrive. SetupRankBar must
 * run first: it destroys the old segments, creates one new segment per step from the prefab, and
 * sizes the slider at 100 units per segment. SetSegmentColor then takes cumulative progress in
 * those units. It scales up the current segment, shrinks and defuses a finished one, and from 100
 * upward tweens the slider from the last progress value. Each kind of animation keeps its own
 * coroutine handle, so a new call stops the previous animation of that kind before starting
 * another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ProgressionBarUIHelper : MonoBehaviour
{
    [SerializeField] private GameObject segmentsParent;
    [SerializeField] private TextMeshProUGUI currentLevelText;
    [SerializeField] private TextMeshProUGUI nextLevelText;
    /// <summary>
    /// SetupRankBar overwrites this before it creates any segment.
    /// </summary>
    private int numberOfSegments = 4;
    [SerializeField] private GameObject segmentIcon;
    [SerializeField] protected Vector3 m_segmentDefaultScale;
    [SerializeField] protected Vector3 m_segmentSelectedScale;
    [SerializeField] private Color progressionColor;
    [SerializeField] private bool casualHUD;
    [SerializeField] private Sprite barFilledSprite;
    [SerializeField] private Slider m_segmentsSlider;
    [SerializeField] private GameObject m_completeLevelDummy;
    [SerializeField] private TextMeshProUGUI m_nextLevelCompleteText;
    /// <summary>
    /// Holds the segment transforms in creation order, so index i is the segment labelled i+1.
    /// </summary>
    private List<RectTransform> m_SublevelsRectTransforms;
    private Coroutine m_SelectSublevelCoroutine;
    private Coroutine m_UnselectSublevelCoroutine;
    private Coroutine m_FillingBarCoroutine;
    /// <summary>
    /// Holds the progress from the previous SetSegmentColor call. It is used to detect when a
    /// segment boundary is crossed and as the start value of the slider tween.
    /// </summary>
    private float m_LastProgress;
    public void SetupRankBar(int nSegments, int pRank)
    {
        ClearSegments();

        numberOfSegments = nSegments;

        currentLevelText.text = pRank.ToString();
        nextLevelText.text = (pRank + 1).ToString();
        m_nextLevelCompleteText.text = (pRank + 1).ToString();

        // Each segment spans 100 slider units, so 4 segments give a maximum of 400.
        m_segmentsSlider.maxValue = numberOfSegments * 100f;
        m_segmentsSlider.value = 0f;
        CreateNewSegments();
    }

    private void ClearSegments()
    {
        m_SublevelsRectTransforms = new List<RectTransform>();
        // DestroyImmediate removes the child at once, so childCount drops on each pass. A deferred
        // Destroy would leave the count unchanged and this loop would never end.
        while (segmentsParent.transform.childCount > 0)
            DestroyImmediate(segmentsParent.transform.GetChild(0).gameObject);
    }

    private void CreateNewSegments()
    {
        GameObject createdSegment;
        for (int i = 0; i < numberOfSegments; i++)
        {
            createdSegment = Instantiate(segmentIcon, segmentsParent.transform);
            createdSegment.transform.localScale = m_segmentDefaultScale;
            createdSegment.GetComponent<ProgressionBarSegment>().SetLevel(i+1);
            m_SublevelsRectTransforms.Add(createdSegment.GetComponent<RectTransform>());
        }
    }

    public void ResetAllSublevels()
    {
        // Makes segment 0 active and resets every later segment to the default scale; segment 0's
        // own scale is left as it is.
        RepositioningRects(0);
        if(m_FillingBarCoroutine != null)
            StopCoroutine(m_FillingBarCoroutine);
        // The slider keeps a maximum of 1 until SetupRankBar sizes it again.
        m_segmentsSlider.maxValue = 1;
        
        m_segmentsSlider.value = 0;
    }

    private void SelectSublevel(int sublevel, float duration = 0.5f)
    {
        if(m_SelectSublevelCoroutine != null)
            StopCoroutine(m_SelectSublevelCoroutine);

        m_SelectSublevelCoroutine = StartCoroutine(SelectSublevelCoroutine(m_SublevelsRectTransforms[sublevel], duration));
    }

    private IEnumerator SelectSublevelCoroutine(RectTransform sublevelRectTransform, float duration)
    {
        sublevelRectTransform.GetComponentInChildren<Image>().enabled = false;
        // The segment's first child Image stays hidden for as long as the scale tween runs.
        yield return sublevelRectTransform.DOScale(m_segmentSelectedScale, duration).WaitForCompletion();
        sublevelRectTransform.GetComponentInChildren<Image>().enabled = true;
    }

    private void ResetSublevel(int sublevel)
    {
        m_SublevelsRectTransforms[sublevel].GetComponent<ProgressionBarSegment>().SetActive();
    }

    private void UnselectSublevel(int sublevel, float duration = 0.5f)
    {
        if(m_UnselectSublevelCoroutine != null)
            StopCoroutine(m_UnselectSublevelCoroutine);

        // Takes the stage just finished, so sublevel must be at least 1.
        m_UnselectSublevelCoroutine = StartCoroutine(UnselectSublevelCoroutine(m_SublevelsRectTransforms[sublevel - 1], duration, sublevel - 1));
    }

    private IEnumerator UnselectSublevelCoroutine(RectTransform sublevelRectTransform, float duration, int passedSubLevel)
    {
        sublevelRectTransform.GetComponentInChildren<Image>().enabled = false;
        yield return sublevelRectTransform.DOScale(m_segmentDefaultScale, duration).WaitForCompletion();
        // Unlike selection, this path does not enable the image again; SetDefused swaps in the
        // defused sprite and hides the level label.
        sublevelRectTransform.GetComponent<ProgressionBarSegment>().SetDefused();
    }

    public void SetSegmentColor(int progress)
    {
        if(progress < 100)
        {
            // Any value from 0 to 99 selects index 0 and leaves the slider untouched.
            SelectSublevel((int)(progress / 100f));
        }
        else
        {
            // The && terms bind first. A segment counts as finished if the remainder drops (last
            // 130, now 210, because 30 > 10) or if progress rises onto an exact boundary (last
            // 100, now 200). Both cases unselect index progress/100 - 1, which is index 1 here.
            if(m_LastProgress%100 > progress%100 || m_LastProgress < progress && m_LastProgress%100 == 0 && progress%100 == 0)
                UnselectSublevel((int)(progress / 100f));
            
            // On an exact multiple such as 200 no new segment is selected, while 210 selects index
            // 2.
            if(progress%100 > 0)
                SelectSublevel((int)(progress / 100f));
            
            if(m_FillingBarCoroutine != null)
                StopCoroutine(m_FillingBarCoroutine);
            // progress/100 uses integer division, so with 4 segments any value from 400 to 499
            // marks the last fill.
            m_FillingBarCoroutine = StartCoroutine(FillingBarCoroutine(m_LastProgress, progress, 0.5f, progress/100 == numberOfSegments));
        }
        m_LastProgress = progress;
    }

    private IEnumerator FillingBarCoroutine(float from, float to, float duration, bool isLast)
    {
        float bufferDuration = 0;
        // Only a forward fill into the last segment pops the completion dummy in and then holds
        // for a moment afterwards.
        if(isLast && from < to)
        {
            bufferDuration = 700;
            yield return m_completeLevelDummy.transform.DOScale(1, 0.5f)
                .SetEase(Ease.InCirc).WaitForCompletion();
        }
        
        // The tween lasts 0.5 s per 100 units of change, so going from 130 to 210 takes 0.4 s.
        yield return m_segmentsSlider.DOValue(to, (to - from) * duration/100).WaitForCompletion();
        // bufferDuration is in milliseconds, so 700 waits 0.7 s and 0 adds no wait.
        yield return new WaitForSeconds(bufferDuration/1000);

        if(isLast && from < to)
            yield return m_completeLevelDummy.transform.DOScale(0, 0.5f).WaitForCompletion();
    }
    private void RepositioningRects(int passedSubLevel)
    {
        // Only passedSubLevel is made active; the segments before it are untouched.
        ResetSublevel(passedSubLevel);
        for(int i = passedSubLevel + 1; i < m_SublevelsRectTransforms.Count; i++)
            m_SublevelsRectTransforms[i].localScale = m_segmentDefaultScale;
    }
}
