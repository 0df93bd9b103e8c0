// Replaces the Master Audio plug-in's AudioEventGroup, the type that ICustomEventReceiver names.
// Nothing implements that interface, so the type alone.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup { }
}
