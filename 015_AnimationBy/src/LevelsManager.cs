using System.Linq;
using UnityEngine;

namespace Model.User
{
    /// <summary>
    /// The user's levels: the level running and the bonus-level offer kept in the user's model; a level of the
    /// offer is passed with NextLevel, and an offer with no level left is done and dropped by CheckOffer.
    /// </summary>
    public class LevelsManager
    {
        private readonly UserModel m_model;

        public LevelsManager(UserModel model)
        {
            m_model = model;
        }

        public int RunningIndex => LevelParameters.Level;

        public bool HasOffer => m_model.BonusLevelsOffer != null;

        public BonusLevelsOffer CurrentOffer => m_model.BonusLevelsOffer;

        public bool IsCurrentOfferDone => HasOffer && CurrentOffer.Levels.Count == 0;

        public BonusLevelsController.BonusLevelProgress GetLevelProgress(int level)
        {
            var data = CurrentOffer?.Levels.FirstOrDefault(l => l.Level == level);
            return data == null ? null : new BonusLevelsController.BonusLevelProgress
            {
                Level = level,
                currentProgress = data.CurrentProgress,
                nextProgress = data.CompleteProgress
            };
        }

        public void MarkLevelAsNotNew(int level, bool notNew)
        {
            if (notNew && !CurrentOffer.SeenLevels.Contains(level))
                CurrentOffer.SeenLevels.Add(level);
            else if (!notNew)
                CurrentOffer.SeenLevels.Remove(level);
        }

        public void NextLevel()
        {
            CurrentOffer.Levels.Dequeue();
        }

        public void CheckOffer()
        {
            if (IsCurrentOfferDone)
                m_model.BonusLevelsOffer = null;
        }
    }
}
