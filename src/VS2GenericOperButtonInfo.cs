/*
 * Describes one operation button: a name for its icon and title, click and error sounds, the
 * action, and the check that enables it.
 */
using System;

public class VS2GenericOperButtonInfo {
    public string name = "Close";

    public VSAudio audioClick = VSAudio.UIButtonClick;
    public VSAudio audioError = VSAudio.UIError;

    public Action<VS2GenericOperButton> onClick;
    
    public Func<VS2GenericOperButton, bool> onCheck;
}
