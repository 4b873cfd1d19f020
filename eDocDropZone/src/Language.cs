using System.Globalization;

namespace eDocDropZone
{
    /// <summary>
    /// Represents language.
    /// </summary>
    public class Language
    {
        #region Public properties

        /// <summary>
        /// Gets or sets <see cref="CultureInfo"/> for a given language.
        /// </summary>
        public CultureInfo Culture { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs language.
        /// </summary>
        public Language(CultureInfo ci)
        {
            // The culture may be null, and ToString handles that case.
            this.Culture = ci;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the string representation of this object (Display name of <see cref="CultureInfo"/>).
        /// </summary>
        public override string ToString()
        {
            // A null culture stands for the OS default language, so the list shows the localized
            // default label and not a culture name.
            if (Culture == null)
                return Properties.Resources.OSDefault;

            return Culture.DisplayName;
        }

        #endregion
    }
}
