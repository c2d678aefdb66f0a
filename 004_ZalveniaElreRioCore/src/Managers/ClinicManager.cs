/*
 * Forwards clinic search, check-in, checkout, detail and rating requests to ServiceManager. The
 * two search overloads and the name-suggestion lookup first percent-encode ampersands in the
 * clinic name. Every other method passes its arguments and the service result through unchanged.
 */
using System;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Response;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class ClinicManager : BaseManager
    {
        public ClinicManager()
        {

        }

        /// <summary>
        /// Only the ampersand is replaced, with %26, which is its usual percent-encoding. A name
        /// such as "A&amp;B" reaches the service as "A%26B", and other characters pass through as
        /// they are. The name must not be null, because Replace is called on it before the service
        /// call.
        /// </summary>
        public List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string specility, int pageIndex)
        {
            var replacedName = name.Replace("&", "%26");
            return ServiceManager.GetClinicsByLocation(lat, lon, replacedName, specility, pageIndex);
        }

        /// <summary>
        /// Applies the same ampersand encoding as the paged overload but sends no page index.
        /// </summary>
        public List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string specility)
        {
            var replacedName = name.Replace("&", "%26");
            return ServiceManager.GetClinicsByLocation(lat, lon, replacedName, specility);
        }

        internal CheckIn GetCurrentCheckIn()
        {
            return ServiceManager.GetCurrentCheckIn();
        }

        internal void PreCheckIn(double lat, double lon)
        {
            ServiceManager.PreCheckIn(lat, lon);
        }

        internal bool Checkout(string clinicId)
        {
            return ServiceManager.Checkout(clinicId);
        }

        /// <summary>
        /// Sends both the user's and the clinic's coordinates as floats, while the search methods
        /// take doubles. The service response is returned as it comes.
        /// </summary>
        internal CheckInResponse CheckInNewClinic(string braririoId, float myLocationLat, float myLocationLong, float clinicLocationLat, float clinicLocationLong)
        {
            var response = ServiceManager.CheckInClinic(braririoId, myLocationLat, myLocationLong, clinicLocationLat, clinicLocationLong);
            return response;
        }

        /// <summary>
        /// Suggestions use the same ampersand encoding as the searches, so a name typed here and in
        /// a search reaches the service in the same form.
        /// </summary>
        internal List<ClinicSuggestionDetailData> GetClinicNames(string name, string specility)
        {
            var replacedName = name.Replace("&", "%26");
            return ServiceManager.GetClinicSuggestions(replacedName, specility);
        }


        internal List<string> GetClinicTypes()
        {
            return ServiceManager.GetClinicTypes();
        }

        internal List<string> GetClinicSpecialities()
        {
            return ServiceManager.GetClinicSpecialities();
        }

        internal List<ClinicLocation> GetClinicLocations()
        {
            return ServiceManager.GetClinicLocations();
        }

        internal ClinicInfo GetClinicDetail(string clinicId)
        {
            return ServiceManager.GetClinicDetail(clinicId);
        }

        /// <summary>
        /// Nothing here checks the range of the two scores; they reach the service exactly as
        /// given.
        /// </summary>
        internal void SaveRating(string braririoId, int satisfactionScore, int timeScore, string comment)
        {
            ServiceManager.SaveRating(braririoId, satisfactionScore, timeScore, comment);
        }
    }
}
