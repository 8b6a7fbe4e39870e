using System.Collections.Generic;
using UnityEngine;
using EVROVIA;

/// <summary>
/// Pickup that takes effect when shot: heals the player, bombs the enemies or starts rage, then
/// goes back to its pool.
/// </summary>
public class Item : MonoBehaviour
{
    /// <summary>
    /// The types WaveManager may drop.
    /// </summary>
    public static ItemType[] types = { ItemType.BigHp, ItemType.Hp, ItemType.Bomb, ItemType.Rage };

    public ItemType type;

    void Awake()
    {
        GameObjMsgUtils.ListenMsg(gameObject.GetInstanceID(), "Hit", OnHit);
    }

    void OnHit(object value)
    {
        // Both barrels may hit in one step; only the first hit counts.
        if (!gameObject.activeInHierarchy)
            return;

        ItemData data = GameManager.GetItemData(type);

        switch (type)
        {
            case ItemType.Hp:
            case ItemType.BigHp:
                DamageManager player = GameManager.GetPlayerHp();
                player.Hp += data.hpHeal;
                GameUI.OnArmorUpdate(player.Hp);
                ScreenBorderFX.instance.ShowHealFx(1f);
                break;
            case ItemType.Bomb:
                DamagePack dmgP = new DamagePack();
                dmgP.Damage = data.damage;
                List<Enemy> enemies = new List<Enemy>(WaveManager.instance.curEnemyList);
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObjMsgUtils.SendMsg(enemies[i].gameObject.GetInstanceID(), "Hit", dmgP);
                }
                SoundManager.Instance.PlaySfxBombExplode(transform.position);
                break;
            case ItemType.Rage:
                GameManager.gunPlayer.GoRageMode();
                break;
        }

        gameObject.SetActive(false);
    }
}
