/*
 * Holds an audio device's identifier, display name and whether it is the default communication
 * device, all settable after construction.
 */
namespace WelbeTix.Code.AudioHardware
{
    public class DeviceInfo
    {
        public DeviceInfo(string id, string name, bool isDefaultCommunicationDevice)
        {
            Id = id;
            Name = name;
            IsDefaultCommunicationDevice = isDefaultCommunicationDevice;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsDefaultCommunicationDevice { get; set; }
    }
}
