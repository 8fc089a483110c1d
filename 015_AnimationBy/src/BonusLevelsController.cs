using static Instrument;
using Model.User;
using System;
using System.Linq;
using UnityEngine;
using Zenject;

public partial class BonusLevelsController {
  [Inject] private BonusLevelsConfig m_bonusLevelConfig;
  [Inject] private BonusLevelGiftsToIcons m_bonusLevelGiftsToIcons;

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

    public float CurrentProgress => currentProgress;

    /// <summary>The progress is its own data model: it completes at nextProgress.</summary>
    public BonusLevelProgress DataModel => this;

    public float CompleteProgress => nextProgress;

    public bool IsDone => currentProgress >= nextProgress;
  }
}
