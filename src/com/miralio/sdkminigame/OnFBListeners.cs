/*
 * Delegate shapes: plain completion, an error message, a leaderboard user list, or an int value.
 */
using System.Collections.Generic;

namespace com.miralio.sdkminigame
{
    // Result listeners of FacebookManager.
    public delegate void OnFBListener();
    public delegate void OnFBErrorListener(string message);
    public delegate void OnFBLeaderBoardListener(List<UserLeaderBoard> listUser);
    public delegate void OnFBReturnIntListener(int value);
}
