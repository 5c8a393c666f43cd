/*
 * Defines phone-number kinds, numbered 0 to 6 implicitly, with Voip, Other and VoipIn fixed at 10
 * to 12, and defines contact kinds.
 */
using Vsn.Ng;
using Vsn.Ng.LogTrace;
using WindowsDevices = Windows.Devices;
using WindowsFoundation = Windows.Foundation;

namespace WelbeTix.Code
{
    public enum EPhoneNumberType
    {
        Mobile,
        Home,
        Work,
        Company,
        Pager,
        HomeFax,
        WorkFax,
        Voip = 10,
        Other = 11,
        VoipIn = 12
    }

    public enum EContactType
    {
        Unknown,
        VoipContact
    }
}
