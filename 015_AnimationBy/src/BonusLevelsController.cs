using static Instrument;
using Model.User;
using System;
using System.Linq;
using UnityEngine;
using Zenject;

public partial class BonusLevelsController {
  [Inject] private BonusLevelsConfig m_bonusLevelConfig;
  [Inject] private BonusLevelGiftsToIcons m_bonusLevelGiftsToIcons;
  [Inject] private User m_user;

  /// <summary>The tool each bonus level suggests, by the level, as TryAssignTool set it.</summary>
  private readonly System.Collections.Generic.Dictionary<int, Tool> m_suggestedTools = new System.Collections.Generic.Dictionary<int, Tool>();

  /// <summary>Raised when a completed level brings the next bonus level's marker.</summary>
  public event Action OnToolsLevelsMarkerAvailable;

  public LevelsConfig PackBonusLevelsData => m_bonusLevelConfig.PackBonusLevels;

  /// <summary>The progress towards each bonus level.</summary>
  public System.Collections.Generic.IEnumerable<BonusLevelProgress> BonusLevelProgresses =>
      m_bonusLevelConfig.SortedBonusLevels.Select(bl => GetBonusLevelProgress(bl.m_levelNumber - 1));

  /// <summary>The next bonus level after the player's level.</summary>
  public int NextGiftLevel => GetBonusLevelProgress(PlayerPrefs.GetInt("CurrentLevel", 1))?.Level ?? -1;

  /// <summary>A loot box opens at the levels that end a loot box segment.</summary>
  public bool ShouldUnlockLootbox(int level) => CloudResourcesController.instance.CloudConfigResource.LootboxSegmentLevels.Contains(level);

  /// <summary>The bonus level coming at the level suggests its tool: the tool its gift is.</summary>
  public void TryAssignTool(int level) {
    BonusLevelProgress progress = GetBonusLevelProgress(level - 1);
    if (progress == null || progress.Level != level)
      return;
    m_suggestedTools[level] = progress.config.m_giftId.Contains("screwdriver") ? Tool.Screwdriver : Tool.Cutter;
  }

  /// <summary>A confirmed bonus level's tool counts for the level after it as well.</summary>
  public void TryDoubleTool() {
    foreach (int level in m_user.UserModel.ConfirmedBonusLevels.ToArray())
      if (m_suggestedTools.TryGetValue(level, out Tool tool) && !m_suggestedTools.ContainsKey(level + 1))
        m_suggestedTools[level + 1] = tool;
  }

  /// <summary>
  /// The level before a bonus level is completed: the player is offered the bonus level's tool (the
  /// result shows the offer), and the next bonus level's marker is available.
  /// </summary>
  public void OnLevelCompleted() {
    int level = PlayerPrefs.GetInt("CurrentLevel", 1);
    BonusLevelProgress progress = GetBonusLevelProgress(level);
    if (progress == null)
      return;
    if (progress.Level == level + 1 && !progress.IsCompleted) {
      BonusLevelsOffer offer = m_user.UserModel.BonusLevelsOffer ?? (m_user.UserModel.BonusLevelsOffer = new BonusLevelsOffer());
      if (!offer.Levels.Any(l => l.Level == progress.Level))
        offer.Levels.Enqueue(new BonusLevelsOffer.BonusLevelDataModel {
            Level = progress.Level,
            Tool = new ToolDataModel { GiftId = progress.config.m_giftId },
            CurrentProgress = level,
            CompleteProgress = progress.Level,
        });
    }
    OnToolsLevelsMarkerAvailable?.Invoke();
  }

  /// <summary>The soldering iron's reward could not be given: its gifts are taken back.</summary>
  public void RollBackSolderingIronReward(GiftViewConfig[] gifts) {
    m_user.UserModel.Items.RemoveAll(item => gifts.Any(g => g.giftName == item.Id));
  }

  public void CompleteCurrentMarker() {
    OnToolsLevelsMarkerAvailable?.Invoke();
  }

  /// <summary>The soldering iron's tool level, completed before, is played again: it is marked as its reward taken.</summary>
  public void OccurCompletedToolLevelPlaying() {
    m_user.UserModel.PostLevelRewardsCompletedLevels.Add(GiftManager.BonusLevelWithRewardSolderingIron);
  }

  /// <summary>A Tool_2 gift comes before the soldering iron's level: that level moves one forward.</summary>
  public void RebaseSolderingLevelForward() {
    GiftManager.BonusLevelWithRewardSolderingIron++;
  }

  /// <summary>
  /// Визуализация и настройка конфигов на определенных уровнях, где отдается определенный набор
  /// наград
  /// </summary>
  public BonusLevelGiftsToIcons LevelGiftsToIcons {
    get {
      return m_bonusLevelGiftsToIcons;
    }
  }

  /// <summary>
  /// Максимальное количество уровней с учетом бонусных уровней
  /// </summary>
  public int MaxLevel {
    get {
      // Assumes SortedBonusLevels is non-empty and ordered by Level; Last() throws on an empty
      // list. Example: last bonus at Level 50 with 5 levels gives MaxLevel 55.
      return m_bonusLevelConfig.SortedBonusLevels.Last().AmountOfLevels +
             m_bonusLevelConfig.SortedBonusLevels.Last().m_levelNumber;
    }
  }

  /// <summary>
  /// Номер уровня без учета бонусных уровней
  /// </summary>
  /// <param name="overallLevelNumber"> Общий номер уровня с учетом бонусных </param>
  public int GetLevelNumberWithoutBonusLevels(int overallLevelNumber) {
    // When no bonus block starts at or before the number, the overall number is already the plain
    // level number.
    if (HasAnyNextBonusLevel(overallLevelNumber)) {
      int result = overallLevelNumber;

      // Subtracts the length of every bonus block that starts before this number. Example: blocks
      // at 10 (3 levels) and 20 (2 levels), overall 25 gives 25 - 3 - 2 = 20.
      foreach (BonusLevelsConfig.BonusLevelConfig bl in m_bonusLevelConfig.SortedBonusLevels.Where(
                   bl => bl.m_levelNumber < overallLevelNumber)) {
        result -= bl.AmountOfLevels;
      }

      return result;
    }

    return overallLevelNumber;
  }

  /// <summary>
  /// Является ли уровень бонусным
  /// </summary>
  public bool IsBonusLevelNumber(int levelNumber) {
    // Проходимся по каждому бонусному уровню конфига и проверяем, попадает ли номер в его диапазон
    foreach (BonusLevelsConfig.BonusLevelConfig bl in
             m_bonusLevelConfig.SortedBonusLevels.Where(bl => bl.m_levelNumber <= levelNumber)) {
      // A block occupies the numbers after its Level, so Level itself is a normal level. Example:
      // Level 10 with 3 levels marks 11, 12 and 13 as bonus.
      if ((levelNumber > bl.m_levelNumber) &&
          (levelNumber <= bl.m_levelNumber + bl.AmountOfLevels)) {
        return true;
      }
    }

    // Если все проверки по всем циклам не пройдены, то обычный уровень
    return false;
  }

  /// <summary>
  /// Есть ли бонусный уровень не позже указанного
  /// </summary>
  public bool HasAnyNextBonusLevel(int levelNumber) {
    // True when at least one bonus block starts at or before levelNumber, despite the "Next" in
    // the name.
    return m_bonusLevelConfig.SortedBonusLevels.Any(
        bl => bl.m_levelNumber <= levelNumber);
  }

  /// <summary>
  /// Returns null when no bonus block starts after completedLevel; callers must handle that.
  /// configIcons may also be null when no prefab matches the bonus name.
  /// </summary>
  public BonusLevelProgress GetBonusLevelProgress(int completedLevel) {
    // Найти бонусные уровни которые планируются в будущем
    BonusLevelsConfig.BonusLevelConfig nextBonus =
        m_bonusLevelConfig.SortedBonusLevels
            .Where(x => x.m_levelNumber > completedLevel)
            .FirstOrDefault();

    // Если бонусных уровней нет
    if (nextBonus == null) {
      return null;
    }

    // Находим подключенные префабы чтобы достать картинки на бонусном уровне
    BonusLevelGiftsToIcons.BonusLevelGiftToIcons configIcons =
        m_bonusLevelGiftsToIcons.Configs
            .Where(c => nextBonus.m_giftId == c.m_giftId)
            .FirstOrDefault();


    // Вычисляем прогресс
    return new BonusLevelProgress {
        Level = nextBonus.m_levelNumber,
        config = nextBonus,
        configIcons = configIcons,
        // Получить позицию относительно прошлого бонусного уровня
        currentProgress = GetPreviousLevel(completedLevel),
        // Позиция следующего бонуса
        nextProgress = nextBonus.m_levelNumber,
        IsConfirmed = m_user != null && m_user.UserModel.ConfirmedBonusLevels.Contains(nextBonus.m_levelNumber),
        IsCompleted = m_user != null && m_user.UserModel.PostLevelRewardsCompletedLevels.Contains(nextBonus.m_levelNumber),
        SuggestedTool = m_suggestedTools.TryGetValue(nextBonus.m_levelNumber, out Tool tool) ? tool : Tool.Hand,
    };
  }

  /// <summary>
  /// The level where the last bonus block before the level ends (0 when there is none), so the
  /// progress runs from it to the next bonus level.
  /// </summary>
  private int GetPreviousLevel(int completedLevel) {
    BonusLevelsConfig.BonusLevelConfig previous =
        m_bonusLevelConfig.SortedBonusLevels.LastOrDefault(bl => bl.m_levelNumber <= completedLevel);
    return previous == null ? 0 : previous.m_levelNumber + previous.AmountOfLevels;
  }

  [Serializable] public class BonusLevelProgress {
    public int Level;
    public BonusLevelsConfig.BonusLevelConfig config;
    public BonusLevelGiftsToIcons.BonusLevelGiftToIcons configIcons;
    public float currentProgress;
    public float nextProgress;
    /// <summary>The player took the level's tool (through an ad).</summary>
    public bool IsConfirmed;
    /// <summary>The level's tool offer was answered (claimed or dismissed).</summary>
    public bool IsCompleted;
    public Tool SuggestedTool;

    public float CurrentProgress => currentProgress;

    /// <summary>The progress is its own data model: it completes at nextProgress.</summary>
    public BonusLevelProgress DataModel => this;

    public float CompleteProgress => nextProgress;

    public bool IsDone => currentProgress >= nextProgress;
  }
}
