using System.Collections.Generic;
using UnityEngine;
using EVROVIA;

/// <summary>
/// Hit points of the player or of an enemy. Takes the "Hit" messages sent to its object; an enemy
/// at 0 leaves its wave, scores, charges rage and goes back to its pool, and a Red explodes.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public MonsterType type;
    public int Hp;
    public bool isDead;
    public Animator AnimationModel;
    public bool isHasAnimVelo;

    void Awake()
    {
        // Listens once per object, so a pooled enemy that comes back takes each hit once.
        GameObjMsgUtils.ListenMsg(gameObject.GetInstanceID(), "Hit", OnHit);
    }

    void Start()
    {
        // Enemies are set up from Enemy.OnEnable; the player here, once the game data is there.
        if (IsPlayer())
            Init();
    }

    bool IsPlayer()
    {
        return GameManager.GetPlayerHp() == this;
    }

    public void Init()
    {
        isDead = false;

        if (IsPlayer())
        {
            PlayerData playerData = GameManager.GetPlayerData();
            Hp = DataGame.isSkipWave ? playerData.HPSkipWave : playerData.HP;
            GameUI.OnArmorUpdate(Hp);
        }
        else
        {
            Hp = GameManager.GetData(type).HP;
        }
    }

    void OnHit(object value)
    {
        if (isDead || !gameObject.activeInHierarchy)
            return;

        Hp -= (int)((DamagePack)value).Damage;
        isDead = Hp <= 0;

        if (IsPlayer())
        {
            GameUI.OnArmorUpdate(Hp);
            ScreenBorderFX.instance.ShowBloodFx(1f);
            return;
        }

        if (isDead)
        {
            WaveManager.OnEnemyDead(gameObject.GetInstanceID());
            GameManager.AddKillScore(1);
            GameManager.gunPlayer.IncreaseRage();
            SoundManager.Instance.PlaySfxMonsterDead(null, transform.position, 1f);
            gameObject.SetActive(false);

            if (type == MonsterType.Red)
                Explode();
        }
    }

    /// <summary>
    /// A dying Red hurts the enemies and the player within its Range through "Hit", so a Red killed
    /// by the blast explodes in turn.
    /// </summary>
    void Explode()
    {
        EnemyData data = GameManager.GetData(type);
        Vector3 position = transform.position;
        SoundManager.Instance.PlaySfxBombExplode(position);

        DamagePack dmgMons = new DamagePack();
        dmgMons.Damage = data.DamageInMons;
        List<Enemy> enemies = new List<Enemy>(WaveManager.instance.curEnemyList);
        for (int i = 0; i < enemies.Count; i++)
        {
            if (Vector3.Distance(enemies[i].transform.position, position) <= data.Range)
                GameObjMsgUtils.SendMsg(enemies[i].gameObject.GetInstanceID(), "Hit", dmgMons);
        }

        DamageManager player = GameManager.GetPlayerHp();
        if (player && Vector3.Distance(player.transform.position, position) <= data.Range)
        {
            DamagePack dmgPlayer = new DamagePack();
            dmgPlayer.Damage = data.DamageInPlayer;
            GameObjMsgUtils.SendMsg(player.gameObject.GetInstanceID(), "Hit", dmgPlayer);
        }
    }
}
