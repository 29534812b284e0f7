/*
 * Finer-grained notification codes, named for note-provider and property changes, progress steps
 * and audio-player position.
 */
namespace dradevex.net {

public enum NotifySubReasons_t {
SUB_REASON_UNKOWN = 0,
SUB_REASON_ANY = 1,
INSERT_NOTEPROVIDER = 2,
DELETE_NOTEPROVIDER = 3,
CHANGE_PROPERTY = 4,
PROGRESS_START = 5,
PROGRESS_CHANGE = 6,
PROGRESS_END = 7,
PROGRESS_SET_TITEL = 8,
PROGRESS_SET_TEXT = 9,
AUDIOPLAYER_POS_CHANGED = 10,
}
}
