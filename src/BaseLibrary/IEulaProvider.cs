/*
 * Consent contract: check it, remember it, or show a consent prompt returning a bool.
 */
namespace BaseLibrary
{
    public interface IEulaProvider
    {
        bool HasUserGivenConsent();

        void RememberUserHasGivenConsent();

        bool ShowConsentUI();
    }
}
