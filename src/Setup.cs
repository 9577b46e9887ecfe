using UnityEngine;
using UnityEngine.UI;

public class Setup : MonoBehaviour {

  private float nextActionTime = 0.0f;

  [Range(0.1f, 10.0f)]
  public float monsterSpawnInterval = 5.0f;

  [SerializeField]
	[Range(0f, 100f)]
	private float m_xRange = 100f;
	[Range(0f, 100f)]
	[SerializeField]
	private float m_yRange = 100f;

	private int score;

  [SerializeField]
	private Monster m_monsterPrefab;
	[SerializeField]
	private Text scoreBoard;

  [SerializeField]
  private Transform m_spawningCenterAnchor;

	private void Start() {
    CreateMonster();
	}

  private void Update() {

    // Each pass moves the spawn time on by exactly one interval, so if the game falls behind it
    // spawns one monster per frame until it catches up.
    if(Time.time > nextActionTime ) {
      nextActionTime += monsterSpawnInterval;
      CreateMonster();
    }

    // The score counts frames, not seconds, and stops while paused.
    if (!Mathf.Approximately(Time.timeScale, 0f)) {
        UpdateScore();
    }
  }

	private void CreateMonster() {
		// Get a random position within the field.
        float monsterSpawnX = Random.Range( -m_xRange, m_xRange );
        float monsterSpawnY = Random.Range( -m_yRange, m_yRange );

        //Constraining monster spawning away from Origin Spawning Center
        monsterSpawnX = ConstrainAwayFromCenter( monsterSpawnX, m_xRange );
        monsterSpawnY = ConstrainAwayFromCenter( monsterSpawnY, m_yRange );

		// Create the monster
		Monster instance = Instantiate( m_monsterPrefab );
        Vector3 center = m_spawningCenterAnchor != null ? m_spawningCenterAnchor.position : Vector3.zero;
        // Placed from the center: the random Y value becomes the Z offset, and the height is 1.5.
        instance.transform.position = center + new Vector3( monsterSpawnX, 1.5f, monsterSpawnY );
		instance.name = "Monster";
	}

    /// <summary>
    /// Values closer to zero than half the range are pushed away from zero. With a range of
    /// 100 and a limit of 50, -20 becomes -70 and 10 becomes 60, and the result stays within the
    /// range.
    /// </summary>
    private float ConstrainAwayFromCenter(float spawnValue, float range) {
        float limit = range * 0.5f;
        if (Mathf.Abs(spawnValue) < limit) {
            spawnValue += spawnValue < 0 ? -limit : limit;
        }

        return spawnValue;
    }

  private void UpdateScore() {
        score++;
        scoreBoard.text = "Score: " + score;
        Debug.Log(score);
  }

  private void OnDrawGizmos() {
    Vector3 center = m_spawningCenterAnchor != null ? m_spawningCenterAnchor.position : Vector3.zero;
    Gizmos.color = Color.red;
    // The ranges are half-extents, so the cube's size is twice each range.
    Gizmos.DrawWireCube( center, new Vector3(m_xRange * 2f, 1.5f, m_yRange * 2f) );
  }
}
