/*
 * Keeps the shared health model for tile behaviours. Health starts at
 * GameController._START_HEALTH, and heals are capped at MAX_HEALTH. Each attack subtracts health
 * and then hands off to the subclass: onDeath when health falls below zero, onAttackReceived
 * otherwise. After each change, the column material is tinted from its starting colour toward red
 * as health is lost, once init has cached that material.
 */
using UnityEngine;


public abstract class Attackable : MonoBehaviour
{
    internal TileScript tileScript;
    internal Color _initTileColor;
    internal float _health;
	internal bool rotateObject = true;
    internal bool _isDead;
    internal Material columnMat;

    public Transform thisTransform;

    internal abstract void onAttackReceived(TileScript attacker);
    internal abstract void onDeath(TileScript attacker);

    private void Awake()
    {
        thisTransform = transform;
        _health = GameController._START_HEALTH;
    }

    public virtual void startTakeover(TileScript tileToTakeover)
    {
        Debug.Log("OVERWRITE ME!");
    }

    public virtual void init(TileScript ts)
    {
        tileScript = ts;

        if(tileScript.column != null)
        {
            columnMat = tileScript.column.GetComponentInChildren<Renderer>().material;
        }
        if (columnMat != null)
        {
            _initTileColor = columnMat.color;
        }
    }

    public void receiveHeal(float value)
    {
        if (isDead)
        {
            return;
        }
        _health += value;
        _health = Mathf.Min(_health, GameController.MAX_HEALTH);
        updateTileColor();
    }

    public virtual void receiveAttack(TileScript attacker, float value)
    {
        if (isDead)
        {
            return;
        }

        _health -= value;
        updateTileColor();

        // Death needs health strictly below zero, so an attack that lands exactly on zero still
        // goes to onAttackReceived.
        if (_health < 0)
        {
            onDeath(attacker);
        }
        else
        {
            onAttackReceived(attacker);
        }
    }

    public virtual void updateTileColor()
    {
        if(columnMat == null)
        {
            return;
        }

        // This is a linear blend: at half of MAX_HEALTH the colour sits halfway between the
        // starting colour and red.
        float percent = _health/GameController.MAX_HEALTH;
        columnMat.color = _initTileColor*percent + Color.red*(1f - percent);
    }

    public float health
    {
        get { return _health; }
    }

    public bool isDead
    {
        get { return _isDead; }
    }

    public Color initTileColor
    {
        get { return _initTileColor; }
    }
}
