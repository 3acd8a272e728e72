using System.Collections.Generic;

/// <summary>
/// The missions that battles are fought on, by id. Mission 0 is the tutorial battle.
/// </summary>
public class VSMissionData
{
    public class Mission
    {
        public int id;
        public int level;
        public int star;
    }

    Dictionary<int, Mission> _missions = new Dictionary<int, Mission>();

    public void CreateTutorial()
    {
        _missions[0] = new Mission
        {
            id = 0,
            level = 1,
            star = 1
        };
    }
}
