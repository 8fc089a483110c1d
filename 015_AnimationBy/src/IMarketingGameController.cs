/*
 * Contract for a controller that reads and sets the selected level, UI visibility, chromakey and
 * ad-skip flags, and can also reload the game and add soft money.
 */
using UnityEngine;

public interface IMarketingGameController
{
    int MarketingGetSelectedLevel();

    int MarketingGetCurrentLevel();

    void MarketingSelectLevel(int level);

    bool MarketingGetActiveUI();

    void MarketingSetActiveUI(bool active);

    bool MarketingIsChromakey();

    void MarketingSetIsChromakey(bool isChromakey);

    bool MarketingIsSkipAD();

    void MarketingSetIsSkipAD(bool isChromakey);
    
    void ReloadGame();
    
    void MarketingAddMoney(double softMoneyCount);
}
