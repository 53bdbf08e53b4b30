/*
 * Fills an achievement popup: picks the icon sprite whose name equals the achievement type's enum
 * name, sets the title from the localization node for that type, tints the icon by the
 * achievement's state, then plays this object's animation. Show is the only entry point and can be
 * called again for each new achievement.
 */
using UnityEngine;

public class AchievementPopupView : MonoBehaviour {
    [SerializeField] private tk2dSprite _icon;
    [SerializeField] private tk2dTextMesh _name;

    public void Show(Achievement achievement) {
        // ToString yields the enum member name, so the sprite collection must hold a sprite with
        // exactly that name for the icon to match.
        _icon.spriteId = _icon.GetSpriteIdByName(achievement.type.ToString());
        // A type not listed below leaves the title from the previous Show in place.
        switch (achievement.type) {
            case (AchievementType.CgkIouXy1LAcEAIQHA):
                _name.text = Localizator.node["KEY_NeatSapper"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQHg):
                _name.text = Localizator.node["KEY_Antiaircrafter"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQKA):
                _name.text = Localizator.node["KEY_DemolitionMan"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQDw):
                _name.text = Localizator.node["KEY_ChemProtected"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQGA):
                _name.text = Localizator.node["KEY_Champion"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQBA):
                _name.text = Localizator.node["KEY_Medic"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQMQ):
                _name.text = Localizator.node["KEY_BombRunner"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQAQ):
				_name.text = Localizator.node["KEY_Hero"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQJQ):
                _name.text = Localizator.node["KEY_Intuition"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQHw):
                _name.text = Localizator.node["KEY_Banker"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQFQ):
                _name.text = Localizator.node["KEY_Lucky"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQLg):
                _name.text = Localizator.node["KEY_eSaboteur"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQKw):
                _name.text = Localizator.node["KEY_Saboteur"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQIg):
                _name.text = Localizator.node["KEY_SkilledSapper"].Value;
                break;
            case (AchievementType.CgkIouXy1LAcEAIQEg):
                _name.text = Localizator.node["KEY_Pathfinder"].Value;
                break;
        }
        // The text mesh is rebuilt only on Commit, so the new title appears only after this call.
        _name.Commit();
        // Each listed state gives a different tint; a state not listed keeps the icon's current
        // color.
        switch (achievement.state) {
            case (AchievementState.eOpenFirst):
                _icon.color = new Color(1.0f, 0.6392157f, 0.30588236f, 1.0f);
                break;
            case (AchievementState.eOpenSecond):
                _icon.color = Color.white;
                break;
            case (AchievementState.eOpenThird):
                _icon.color = new Color(1.0f, 0.8980392f, 0f, 1.0f);
                break;
        }
        // Plays the default clip of the Animation component on this GameObject.
        animation.Play();
    }
}
