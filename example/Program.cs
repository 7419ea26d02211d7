using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level1's start, doing the engine's part: builds the level, runs its frames with the joystick
/// pushed forward, presses the hero's kick and punch buttons when an enemy is within reach, hands on
/// the contacts of bodies within reach, and prints what the level shows until it is won or lost.
/// </summary>
public static class Program {

    const float Reach = 8f;

    public static void Main(string[] args)
    {
        PlayerPrefs.SetString("selectedbus", args.Length > 0 ? args[0] : "bus1");
        Level1.Register();
        SceneManager.LoadScene("Level1");
        Level1 level = Level1.Current;
        GameObject[] enemies = { level.Soldier.gameObject, level.EnemyCar.gameObject };
        Input.SetAxis("Vertical", 1);
        Collider limb = null;
        // Two minutes of game time at most.
        for (int frame = 1; frame <= 6000 && !level.YouWon.activeSelf && !level.YouLose.activeSelf; frame++)
        {
            Engine.Step();
            if (limb != null)
            {
                // The limb of the button pressed a frame ago meets every body within its reach.
                foreach (GameObject body in enemies.Append(level.Prop.gameObject)) Touch(limb, body);
                limb = null;
            }
            if (frame % 25 == 0)
            {
                Touch(level.Soldier.col, level.Hero);
                if (enemies.Any(enemy => enemy.GetComponent<Collider>().enabled && Near(level.Hero, enemy)))
                {
                    limb = Press(level, frame % 50 == 0);
                }
            }
            if (frame % 250 == 0) Report(level);
        }
        Report(level);
    }

    static Collider Press(Level1 level, bool kick)
    {
        if (level.Hero == level.Megatron.gameObject)
        {
            if (kick) level.Megatron.KickAttack();
            else level.Megatron.PunchAttack();
        }
        else
        {
            // Tron's buttons play his animator's attack states.
            level.Hero.GetComponent<Animator>().Play(kick ? "Kick" : "Punch");
        }
        return kick ? level.Foot : level.Fist;
    }

    static void Touch(Collider limb, GameObject body)
    {
        if (limb.enabled && body.GetComponent<Collider>().enabled && Near(limb.gameObject, body))
        {
            body.SendMessage("OnTriggerEnter", limb);
        }
    }

    static bool Near(GameObject a, GameObject b) => Vector3.Distance(a.transform.position, b.transform.position) < Reach;

    static void Report(Level1 level)
    {
        float health = level.Hero == level.Megatron.gameObject ? level.Megatron.currentHealth : level.Tron.currentHealth;
        string panel = level.YouWon.activeSelf ? "YouWon" : level.YouLose.activeSelf ? "YouLose" : "none";
        Debug.Log($"t={Time.time:F1}s hero health={health:F1} score={ScoreManager.score} soldier at {level.Soldier.transform.position} car at {level.EnemyCar.transform.position} panel={panel}");
    }
}
