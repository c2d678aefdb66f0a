/*
 * Lists nearby clinics for the user's position, filters them by name and speciality, suggests
 * clinic names while the user types, loads one clinic's detail and checks the user in to a clinic.
 * Position and filter values are kept in fields and read later by one cached fetch command, so
 * each public entry point stores them first and then runs that command. Results flow through
 * SetData into the bound Clinics collection. A successful check-in stores the clinic and check-in
 * id in AppData, which later screens read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dorveza.Core.Helpers;
using Dorveza.Core.Services.RF;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClinicViewModel : BaseViewModel
    {
        /// <summary>
        /// When the stored position still equals both default coordinates exactly, the clinic fetch
        /// makes no request and returns an empty list.
        /// </summary>
        public static double DefaultLatitude = 1.3459497;
        public static double DefaultLongitude = 103.8568057;
        public static double DefaultZoom = 18;
        private const int DELAY_MILISECOND = 500;
        private const int MINIMUM_CHARACTER_SEARCHING = 3;

        #region Instance Properties

        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Page sent with top-nearby queries; every new search resets it to 1.
        /// </summary>
        private int _pageIndex = 1;
        private SmartCollection<ClinicInfo> _clinics = new SmartCollection<ClinicInfo>();
        public List<ClinicSuggestionDetailData> _clinicsName;
        private List<ClinicLocation> _locations = new List<ClinicLocation>();
        private CheckIn _currentCheckIn = new CheckIn();
        private bool isServiceFail;
        private List<string> _specialities = new List<string>();
        private bool _isLoadClinicFinish = false;
        private double _lattitude;
        private double _longitude;
        private string _name = string.Empty;
        /// <summary>
        /// Starts as "all", the same value as _noFilteredKey, so a new instance counts no
        /// speciality filter.
        /// </summary>
        private string _speciality = "all";

        #endregion Instance Properties

        #region Commands Properties

        public RelayCommand<string> _callCommand;

        #endregion

        #region ViewModel In Page Commands
        private const string _noFilteredKey = "all";
        private ClinicManager _clinicManager;
        private ClinicInfo _currentClinicDetail = null;
        private RelayCommandEx<IEnumerable<string>> _getFiltersInViewModelCommand;
        private RelayCommand _getFiltersCommand;
        private RelayCommand<string> _checkInNewClinicInViewModelCommand;
        private RelayCommand<string> _checkInNewClinicCommand;

        public List<ClinicSuggestionDetailData> ClinicsName
        {
            get { return _clinicsName ?? (_clinicsName = new List<ClinicSuggestionDetailData>()); }
            set { Set(() => ClinicsName, ref _clinicsName, value); }
        }

        /// <summary>
        /// Radius mode wins if both flags are set; with neither set, the fetch returns an empty
        /// list.
        /// </summary>
        public bool GetClinicsByRadius { get; set; }
        public bool GetClinicsByTopNearby { get; set; }
        public Action OnShowingDialog { get; set; }

        public ClinicManager ClinicManager
        {
            get { return _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>()); }
        }

        public SmartCollection<ClinicInfo> Clinics
        {
            get { return _clinics; }
            set { Set(() => Clinics, ref _clinics, value); }
        }

        public List<ClinicLocation> Locations
        {
            get { return _locations; }
            set { Set(() => Locations, ref _locations, value); }
        }

        public CheckIn CurrentCheckIn
        {
            get { return _currentCheckIn; }
            set { Set(() => CurrentCheckIn, ref _currentCheckIn, value); }
        }

        public ClinicInfo CurrentClinicDetail
        {
            get { return _currentClinicDetail; }
            set { Set(() => CurrentClinicDetail, ref _currentClinicDetail, value); }
        }

        public List<string> Specialities
        {
            get { return _specialities; }
            set { Set(() => Specialities, ref _specialities, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public string Speciality
        {
            get { return _speciality; }
            set { Set(() => Speciality, ref _speciality, value); }
        }

        public bool IsLoadMore { get; private set; }

        public bool IsServiceFail
        {
            get { return isServiceFail; }
            set { Set(() => IsServiceFail, ref isServiceFail, value); }
        }

        public bool IsLoadClinicFinish
        {
            get { return _isLoadClinicFinish; }
            set { Set(() => IsLoadClinicFinish, ref _isLoadClinicFinish, value); }
        }

        private RelayCommandEx<List<ClinicInfo>> _getClinicInfoCommand;

        #endregion

        #region Instance Commands

        public RelayCommand<string> CallCommand
        {
            get
            {
                return _callCommand ?? (_callCommand = new RelayCommand<string>((numnber) =>
                       {
                           // Null or empty numbers are ignored, so the external navigation only
                           // receives a real value.
                           if (!string.IsNullOrEmpty(numnber))
                           {
                               Navigator.NavigateExternal(numnber);
                           }
                       }));
            }
        }

        protected override void InitCommands()
        {
            base.InitCommands();
            _getFiltersInViewModelCommand = new RelayCommandEx<IEnumerable<string>>(() => ClinicManager.GetClinicSpecialities());
            _checkInNewClinicInViewModelCommand = new RelayCommand<string>(clinicId =>
            {
                // The clinic is looked up only in the list already loaded, so an id that is not in
                // Clinics skips the check-in.
                ClinicInfo clinicInfo = GetDetailsByInfoById(clinicId);

                CheckIn checkIn = ClinicManager.GetCurrentCheckIn();
                if (clinicInfo != null) //get from list
                {
                    // A new check-in proceeds when there is no stored check-in, when it was made
                    // on an earlier UTC date than today, or when it belongs to another clinic; for
                    // example, yesterday's check-in at the same clinic allows a new one.
                    if (checkIn == null || (checkIn.CheckInTime.Value.Date != DateTime.UtcNow.Date) || (checkIn.FullertonId != clinicId))
                    {
                        CheckIn(clinicInfo);
                        return;
                    }
                }
                // Reached both for a repeat check-in on the same day and for an unknown clinic id;
                // OK only navigates back and does not check in.
                DialogService.ShowConfirmDialog("You already checked in, do you still want to proceed?", string.Empty, "OK", "Cancel", () =>
                {
                    Navigator.GoBack();
                }, null);
            });
        }



        public RelayCommand GetFiltersCommand
        {
            get
            {
                return _getFiltersCommand ?? (_getFiltersCommand = new RelayCommand(() =>
                {
                    // Runs the speciality request off the caller and receives the result in the
                    // callback; a null result leaves the current list untouched.
                    _getFiltersInViewModelCommand.ExecuteAsync(specialities =>
                    {
                        if (specialities == null) return;
                        var _temp = specialities.ToList();
                        // Putting "all" at index 0 makes position 0 mean no filter for the
                        // index-based lookups in GetFilteredClinics and
                        // SearchSuggestionClinicNames.
                        _temp.Insert(0, _noFilteredKey); // all.
                        Specialities = _temp;
                    });
                }));
            }

        }

        public RelayCommand<string> CheckInNewClinicCommand
        {
            get
            {
                return _checkInNewClinicCommand ?? (_checkInNewClinicCommand = new RelayCommand<string>((clinicId) =>
                {
                    _checkInNewClinicInViewModelCommand.ExecuteAsync(clinicId);
                }));
            }

        }

        private void CheckIn(ClinicInfo clinicInfo)
        {
            // The clinic is stored before the request, so AppData holds it even when the check-in
            // fails; the payment result screen reads it for its message and rating.
            AppData.Instance.ClinicInfo = clinicInfo;
            // Both the user's position, narrowed to float, and the clinic's own position are sent
            // with the request.
            CheckInResponse checkInResponse = ClinicManager.CheckInNewClinic(clinicInfo.Id, (float)_lattitude, (float)_longitude, clinicInfo.Latitude, clinicInfo.Longitude);
            if (checkInResponse.IsSuccess)
            {
                // Writing the field directly raises no change notification for CurrentCheckIn; the
                // id falls back to SessionId when the response has no Id.
                _currentCheckIn = new CheckIn { CheckInTime = checkInResponse.CheckInTime, ClinicName = checkInResponse.ClinicName, FullertonId = checkInResponse.BraririoId, ClinicAddress = checkInResponse.ClinicAddress, Id = checkInResponse.Id != null ? checkInResponse.Id : checkInResponse.SessionId };
                AppData.Instance.CheckInId = _currentCheckIn.Id;
                OnShowingDialog?.Invoke();
                // Only a successful response raises the dialog callback and leaves the page; a
                // failed one keeps the user here with no message.
                Navigator.GoBack();
            }
        }

        private RelayCommandEx<List<ClinicInfo>> GetClinicInfoCommand
        {
            get
            {
                return _getClinicInfoCommand ?? (_getClinicInfoCommand = new RelayCommandEx<List<ClinicInfo>>(() =>
                       {
                           if (_lattitude.Equals(DefaultLatitude) && _longitude.Equals(DefaultLongitude))
                               return new List<ClinicInfo>();
                           List<ClinicInfo> response = new List<ClinicInfo>();
                           if (GetClinicsByRadius)
                           {
                               response = ClinicManager.GetClinicsByLocation(_lattitude, _longitude, _name, Speciality);
                           }
                           else if (GetClinicsByTopNearby)
                           {
                               // Only the top-nearby query is paged, with the current _pageIndex.
                               response = ClinicManager.GetClinicsByLocation(_lattitude, _longitude, _name, Speciality, _pageIndex);
                           }
                           return response;
                       }));
            }
        }

        private RelayCommand<string, ClinicInfo> GetClinicDetailCommand
        {
            get { return _getClinicDetailCommand ?? (_getClinicDetailCommand = new RelayCommand<string, ClinicInfo>(clinicId => ClinicManager.GetClinicDetail(clinicId))); }
        }



        private RelayCommand<string, ClinicInfo> _getClinicDetailCommand = null;


        #endregion

        #region Helper Methods
        public void LoadMoreClinicInfo()
        {

        }

        /// <summary>
        /// get clinic locations
        /// </summary>
        public void GetClinicsByLocation(double lat, double lon, Action onCompleted = null)
        {
            // The coordinates must be stored before the command runs because the fetch reads these
            // fields, not parameters.
            _lattitude = lat;
            _longitude = lon;
            IsLoadMore = false;
            _pageIndex = 1;
                // On success the list is applied and onCompleted runs afterwards; on error
                // OnClinicsInfoGetError runs and onCompleted is not called.
                GetClinicInfoCommand.ExecuteAsync(this, clinics =>
                {
                    GetClinicsReturned(clinics);
                    onCompleted?.Invoke();
                }, OnClinicsInfoGetError);
        }

        private void OnClinicsInfoGetError(Exception exception)
        {
            // Clears the finished flag and sets the failure flag so the view can switch from the
            // list to an error state.
            IsLoadClinicFinish = false;
            IsServiceFail = true;
            this.RaisePropertyChanged("IsServiceFail");
        }

        private void GetClinicsReturned(List<ClinicInfo> obj)
        {
            SetData(obj);
            IsLoadClinicFinish = true;
        }

        /// <summary>
        /// Serialises updates to Clinics under a lock so the bound collection is not changed by two
        /// callbacks at once.
        /// </summary>
        public void SetData(List<ClinicInfo> data)
        {
            lock (_locker)
            {
                if (data == null)
                {
                    //reset to empty list
                    Clinics = new SmartCollection<ClinicInfo>();
                    return;
                }
                // Reset changes the contents of the same instance, so Set would see no new value;
                // the explicit notification below makes bindings refresh.
                Clinics.Reset(data);

                //update to UI
                this.RaisePropertyChanged("Clinics");
            }
        }

        public ClinicInfo GetDetailsByInfoById(string id)
        {
            // Returns the first clinic whose Id matches, or null when none does or the list is
            // empty.
            return _clinics.ToList().Find(item => item.Id == id);
        }

        public void GetClinicDetail(string clinicId)
        {
            GetClinicDetailCommand.ExecuteAsync(clinicId, this, clinic =>
            {
                CurrentClinicDetail = clinic;
            });
        }

        public void GetFilteredClinics(string name, int speciality)
        {
            // A null name throws here; the index must be valid in Specialities, where 0 means all
            // once the filters are loaded.
            _name = name.Trim();
            _speciality = _specialities[speciality];
            _pageIndex = 1;
            GetClinicInfoCommand.ExecuteAsync(this, clinics =>
            {
                if (clinics != null)
                    SetData(clinics);
                else
                {
                    // A null result counts as a service failure; the page number drops from 1 to 0
                    // and the current clinic list is kept.
                    _pageIndex--;
                    IsServiceFail = true;
                    this.RaisePropertyChanged("IsServiceFail");
                }
            });
        }

        /// <summary>
        /// Counts active filters, one for a non-empty name and one for a speciality other than
        /// "all"; name "abc" with speciality "all" gives 1.
        /// </summary>
        public int GetTotalFilterApplied()
        {
            var countName = string.IsNullOrEmpty(_name) ? 0 : 1;
            var countSpeciality = _speciality == _noFilteredKey ? 0 : 1;
            return countName + countSpeciality;
        }

        /// <summary>
        /// Converts the radius to miles and subtracts its base-2 logarithm from 14, so each
        /// doubling of the radius lowers the zoom by one; 8 km is 4.97 miles, log2 about 2.31, 14
        /// minus 2.31 rounds to 12.
        /// </summary>
        public double FindZoomLevelByRadius(double kilometre = 8)
        {
            double mile = 0.621371 * kilometre;
            return Math.Round(14 - Math.Log(mile) / Math.Log(2));
        }

        /// <summary>
        /// Debounces suggestions: each call cancels the previous wait and starts a new 500 ms
        /// delay, so only the last call in a burst of typing reaches the server.
        /// </summary>
        public async Task SearchSuggestionClinicNames(string name, int specialtyPos)
        {
            _name = name;
            _speciality = _specialities[specialtyPos];
            if (_cancellationTokenSource != null)
            {
                // The swap and cancel make the previous call's delay end as Canceled, so its
                // continuation clears the suggestions instead of searching.
                var newCts = new CancellationTokenSource();

                // Atomically swap the token sources
                var oldCts = Interlocked.Exchange(ref _cancellationTokenSource, newCts);

                //cancel old search
                oldCts.Cancel();
            }

            bool isAllowSearch = IsAllowSearchClinicNames(_name);
            var cancelAndSearchTask = Task.Delay(TimeSpan.FromMilliseconds(DELAY_MILISECOND), _cancellationTokenSource.Token);

            // The continuation reads _name and _speciality when it runs and is scheduled on the
            // caller's synchronization context, so the method must be called from a thread that
            // has one.
            await cancelAndSearchTask.ContinueWith(antecedent =>
            {
                if (cancelAndSearchTask.Status == TaskStatus.RanToCompletion)
                {
                    if (isAllowSearch)
                    {
                        ClinicsName = ClinicManager.GetClinicNames(_name, _speciality);
                    }
                    else
                    {
                        ClinicsName = new List<ClinicSuggestionDetailData>();
                    }
                }
                else
                {
                    ClinicsName = new List<ClinicSuggestionDetailData>();
                }
            } , TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool IsAllowSearchClinicNames(string clinicName)
        {
            // Requires at least three characters after trimming; "ab " trims to "ab", length 2,
            // and yields an empty suggestion list.
            return !string.IsNullOrEmpty(clinicName.Trim()) && clinicName.Trim().Length >= MINIMUM_CHARACTER_SEARCHING;
        }

        /// <summary>
        /// Resets the filters to no name and "all", and empties both lists in place so bound views
        /// stay attached to the same instances.
        /// </summary>
        public void ClearData()
        {
            Name = string.Empty;
            Speciality = _noFilteredKey;
            Clinics.Clear();
            ClinicsName.Clear();
            CurrentClinicDetail = null;
        }

        public void ShowErrorMessageWhenUnableToGetLocation()
        {
            var dispatcherHelper =
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<DispatcherHelper>();
            // The message is posted to the UI thread; if no DispatcherHelper instance is returned,
            // nothing is shown.
            dispatcherHelper?.RunOnUIThread(() =>
            {
                var message =
                    "Something went wrong. Make sure your GPS is active and connected to a Wi-Fi or mobile network and try again.";
                DialogService.ShowMessage(message, string.Empty);
            });
        }

        #endregion Helper Methods

    }
}
