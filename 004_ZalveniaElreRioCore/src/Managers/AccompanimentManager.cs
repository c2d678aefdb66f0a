using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's one accompaniment request, kept locally as the server last gave it.
    /// </summary>
    public class AccompanimentManager : BaseManager
    {
        /// <summary>
        /// Replaces the stored request; with none on the server, none stays stored.
        /// </summary>
        public Accompaniment GetAccompanimentFromServer()
        {
            var accompaniment = ServiceManager.GetAccompaniment();
            Repository.DeleteAll<Accompaniment>();
            if (accompaniment != null)
            {
                accompaniment.Id = 0;
                Repository.Save(accompaniment);
            }
            return accompaniment;
        }

        /// <summary>
        /// Null when none is stored.
        /// </summary>
        public Accompaniment GetAccompanimentFromLocal()
        {
            return Repository.Get<Accompaniment>();
        }

        public string AddAccompaniment(Accompaniment accompaniment)
        {
            return ServiceManager.AddAccompaniment(accompaniment);
        }

        public string UpdateAccompaniment(Accompaniment accompaniment)
        {
            return ServiceManager.UpdateAccompaniment(accompaniment);
        }

        public void DeleteAccompaniment()
        {
            ServiceManager.DeleteAccompaniment();
        }

        public void DeleteAccompanimentLocal()
        {
            Repository.DeleteAll<Accompaniment>();
        }
    }
}
