using UI.Views.Panels;
using UnityEngine;

public class ShowCoinsPanel : MonoBehaviour
{
    [SerializeField] private CoinsPanelView coinsPanelView;
    [SerializeField] private ShowType showType=ShowType.Show;

    private enum ShowType 
    {
        Show,
        ForceShow
    }
    void Start()
    {
        // Show only appears when there is no game manager (outside a level); ForceShow always appears.
        if (showType == ShowType.Show)
        {
            if (GameManager.instance == null)
            {
                coinsPanelView.gameObject.SetActive(true);
            }   
        }
        else
        {
            coinsPanelView.gameObject.SetActive(true);
        }
    }
}
