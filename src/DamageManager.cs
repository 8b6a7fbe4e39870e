using UnityEngine;
using EVROVIA;

/// <summary>
/// Hit points of the player or of an enemy. Takes the "Hit" messages sent to its object; an enemy
/// at 0 leaves its wave, scores, charges rage and goes back to its pool.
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
        }
    }
}
