// Stand-in for the analytics plugin's namespace: the game only names it in a using; the tracking itself goes
// through the Android activity (see DataTrack).
namespace DataTrackingPlugin
{
}
