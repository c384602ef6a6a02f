/*
 * Contract with two members: produce an activation code, and store one given a path.
 */
namespace Evvetia.Voice.Client.Core.Core.Common
{
    public interface IActivationCodeImpl
    {
        void StoreActivationCode(string path);

        string GenerateActivationCode();
    }
}
