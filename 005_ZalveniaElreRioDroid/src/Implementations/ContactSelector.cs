/*
 * Hands one picked contact's name and number to a caller's callback. SelectContact stores the
 * callback and adds this view-less fragment to BaseActivity.Instance; the fragment's OnCreate
 * opens the picker, and OnActivityResult reads the chosen row, removes the fragment and calls
 * back.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Fragment = Android.Support.V4.App.Fragment;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    /// <summary>
    /// Picks a phone number through the contacts app. A fragment without a view joins the current
    /// activity for the pick, hears the answer and leaves; a cancelled pick reports nothing.
    /// </summary>
    public class ContactSelector : Fragment, IContactSelector
    {
        /// <summary>
        /// Checked in OnActivityResult so that only this pick's answer is read.
        /// </summary>
        private const int PickContactCode = 1;
        private const string ContactSelectorTag = "ContactSelector";

        /// <summary>
        /// Set by SelectContact before the fragment is added, and read when the pick ends.
        /// </summary>
        private Action<Contact> _onContactSelected;

        public void SelectContact(Action<Contact> onContactSelected)
        {
            _onContactSelected = onContactSelected;
            // Adding the fragment starts its life cycle, which reaches OnCreate and so the picker.
            BaseActivity.Instance.SupportFragmentManager.BeginTransaction().Add(this, ContactSelectorTag).Commit();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Picking from the phone data URI lists phone numbers, so the returned URI points at
            // one number row.
            StartActivityForResult(new Intent(Intent.ActionPick, ContactsContract.CommonDataKinds.Phone.ContentUri), PickContactCode);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Contact contact = null;
            if (requestCode == PickContactCode && resultCode == (int)Result.Ok && data?.Data != null)
            {
                // Asks only for the display name and number columns of the picked row.
                var cursor = Activity.ContentResolver.Query(data.Data, new[] { ContactsContract.Contacts.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Phone.Number }, null, null, null);
                try
                {
                    // An empty or null cursor leaves contact null, so no callback runs.
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        contact = new Contact
                        {
                            Name = cursor.GetString(cursor.GetColumnIndexOrThrow(ContactsContract.Contacts.InterfaceConsts.DisplayName)),
                            PhoneNumber = cursor.GetString(cursor.GetColumnIndexOrThrow(ContactsContract.CommonDataKinds.Phone.Number))
                        };
                    }
                }
                finally
                {
                    // Closed even when reading a column throws.
                    cursor?.Close();
                }
            }

            // Removed on every outcome, cancel included, so the fragment does not stay attached to
            // the activity.
            FragmentManager.BeginTransaction().Remove(this).Commit();
            if (contact != null)
            {
                // Reached after the removal is committed; a cancelled or failed pick never gets
                // here with a contact.
                _onContactSelected?.Invoke(contact);
            }
        }
    }
}
