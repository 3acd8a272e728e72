/*
 * Switches a turret icon between its _On and _Off sprites according to who owns a captured
 * channel. Init must run first to set the player index, sprite prefix and channel, and Start then
 * Update poll the owner only during battle.
 */
using UnityEngine;


class VSTurretIcon : MonoBehaviour
{
    public tk2dSprite  spriteTurretIcon;

    // data
    VS2ChannelCapture channelCapture;


    int playerId;
    string iconNamePrefix;

    VS2ChannelCapture.Own curOwnShow = VS2ChannelCapture.Own.Neutral;

    // for out
    public void Init(int playerId, string iconNamePrefix, VS2ChannelCapture channelCapture)
    {
        this.playerId       = playerId;
        this.iconNamePrefix = iconNamePrefix;
        this.channelCapture = channelCapture;

        spriteTurretIcon.SetSprite(iconNamePrefix + "_Off");
    }

    void _SetIcon()
    {
        // Player 0 lights the icon on Player ownership, any other id on Enemy ownership; Neutral
        // always shows _Off.
        if (playerId == 0)
        {
            if (channelCapture.curOwn == VS2ChannelCapture.Own.Player)
                spriteTurretIcon.SetSprite(iconNamePrefix + "_On");
            else
                spriteTurretIcon.SetSprite(iconNamePrefix + "_Off");
        }
        else
        {
            if (channelCapture.curOwn == VS2ChannelCapture.Own.Enemy)
                spriteTurretIcon.SetSprite(iconNamePrefix + "_On");
            else
                spriteTurretIcon.SetSprite(iconNamePrefix + "_Off");
        }
    }

    void Start()
    {
        if (!Common.isInBattle)
            return;

        curOwnShow = channelCapture.curOwn;
        _SetIcon();
    }


    void Update()
    {
        if (!Common.isInBattle)
            return;

        // Redraws only when the owner changed, so SetSprite isn't called every frame.
        if (curOwnShow != channelCapture.curOwn)
        {
            curOwnShow = channelCapture.curOwn;
            _SetIcon();
        }


    }
}
