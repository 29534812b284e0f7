/*
 * Top-level reason codes for notifications, such as change begin or end, progress and audio
 * player.
 */
namespace dradevex.net {

public enum NotifyReasons_t {
REASON_UNKOWN = 0,
REASON_ANY = 1,
CHANGE_BEGIN = 2,
CHANGE_END = 3,
PROGRESS = 4,
AUDIOPLAYER = 5,
}
}
