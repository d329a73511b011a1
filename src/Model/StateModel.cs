/*
 * Holds the secret and the site name and recomputes the derived password whenever either changes.
 * It also tracks whether that password is on the clipboard and reports each change through
 * PropertyChanged. Null inputs are stored as empty strings.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace PasswordChameleon.Model
{
    public class StateModel
    {
        string _secretPassword = string.Empty;
        string _siteName = string.Empty;
        string _password = string.Empty;
        bool _isPasswordOnClipboard;

        public string SecretPassword 
        {
            get { return _secretPassword; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_secretPassword != value)
                {
                    _secretPassword = value;
                    OnPropertyChanged("SecretPassword");
                    UpdatePassword();
                }
            }
        }
        public string SiteName 
        {
            get { return _siteName; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (_siteName != value)
                {
                    _siteName = value;
                    // Here the password is recomputed before SiteName is announced, the reverse of
                    // the order in the SecretPassword setter.
                    UpdatePassword();
                    OnPropertyChanged("SiteName");
                }
            }
        }

        public string Password
        {
            get { return _password; }
        }

        void UpdatePassword()
        {
            string newPassword = Chameleon.GeneratePassword(_secretPassword, _siteName);
            if (_password != newPassword)
            {
                _password = newPassword;
                // A new password makes the copied one stale, so listeners hide the shown password
                // before the Password change is raised.
                IsPasswordOnClipboard = false;
                OnPropertyChanged("Password");
            }
        }

        public void CopyPasswordToClipboard()
        {
            // Clipboard.SetText needs an STA thread and throws on an empty string, so callers
            // check Password first.
            Clipboard.SetText(_password);
            IsPasswordOnClipboard = true;
        }

        public bool IsPasswordOnClipboard 
        {
            get { return _isPasswordOnClipboard; }
            set
            {
                if (_isPasswordOnClipboard != value)
                {
                    _isPasswordOnClipboard = value;
                    OnPropertyChanged("IsPasswordOnClipboard");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means one removed between the null check and the call
            // cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
