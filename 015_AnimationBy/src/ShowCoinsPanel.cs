using Controller;
using UI.Enums;
using UI.Views.Base;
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
        // Show only appears when there is no GameController instance; ForceShow always appears.
        if (showType == ShowType.Show)
        {
            if (GameController.Instance == null)
            {
                coinsPanelView.Show();
            }   
        }
        else
        {
            coinsPanelView.Show();
        }
    }
}
