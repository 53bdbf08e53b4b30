/*
 * Using a bonus removes the player's bonus of the instance's runtime type. NipperBonus first
 * redraws icons at the same cell and afterwards adds one achievement progress point.
 */
using KGFUtils.Settings;
using UnityEngine;

public class BaseBonus
{
    protected bool _isActive;

    public BaseBonus()
    { }

    public virtual void use(Cell cell)
    {
        Player player = GameFacade.instance.player;

        player.deleteBonus(base.GetType());
    }
}

public class NipperBonus : BaseBonus
{
    public NipperBonus()
    {
        _isActive = false;
    }

    public override void use(Cell cell)
    {
        GameFacade.instance.playerController.redrawIconsAtSameCell();
        base.use(cell);
        PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQKw, 1);
    }
}
