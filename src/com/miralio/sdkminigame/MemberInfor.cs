/*
 * Holds a member's profile as settable properties. The constructor starts every string at empty
 * rather than null and sets UserOS to zero, so a fresh instance never yields null.
 */
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class MemberInfor
    {
        public MemberInfor()
        {
            Email = string.Empty;
            Name = string.Empty;
            Gender = string.Empty;
            UserOS = 0;
            AgeRange = string.Empty;
            TimeZone = string.Empty;
            DeviceId = string.Empty;
            Provide = string.Empty;
            ProvideId = string.Empty;
        }

        public string Email { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public byte UserOS { get; set; }
        public string AgeRange { get; set; }
        public string TimeZone { get; set; }
        public string DeviceId { get; set; }
        public string Provide { get; set; }
        public string ProvideId { get; set; }
    }
}
