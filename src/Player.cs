/*
 * Moves the object's CharacterController from WASD or arrow keys each frame unless time is paused,
 * adding a downward pull when it is off the ground, and loads the game-over scene when it touches
 * a Monster-tagged object while dying is enabled.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Player : MonoBehaviour {

    private const string MonsterTag = "Monster";

    private float nextActionTime;

    [SerializeField]
    private Transform m_cachedTransform;

    public Transform CachedTransform {
        get { return m_cachedTransform; }
    }

    [SerializeField]
    private string m_gameOverSceneName;

    [SerializeField]
    private CharacterController m_controller;

    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float playerspeed = 1.0f;
    public float period = 1.0f;

    private void Update () {
        if(!Mathf.Approximately(Time.timeScale,0f)) {
            float movement = playerspeed * Time.deltaTime;
            Vector3 direction = Vector3.zero;

            //Player WASD key controls
            if (Input.GetKey(KeyCode.W)) { direction += Vector3.forward; }
            if (Input.GetKey(KeyCode.UpArrow)) { direction += Vector3.forward; }
            if (Input.GetKey(KeyCode.S)) { direction += Vector3.back; }
            if (Input.GetKey(KeyCode.DownArrow)) { direction += Vector3.back; }
            if (Input.GetKey(KeyCode.A)) { direction += Vector3.left; }
            if (Input.GetKey(KeyCode.LeftArrow)) { direction += Vector3.left; }
            if (Input.GetKey(KeyCode.D)) { direction += Vector3.right; }
            if (Input.GetKey(KeyCode.RightArrow)) { direction += Vector3.right; }
            // Gravity is scaled by playerspeed and deltaTime below, so the fall speed is constant.
            // With gravity 20, speed 1 and 60 frames per second, each frame drops about 0.33
            // units.
            if (!m_controller.isGrounded) { direction +=  Vector3.down * gravity; }

            m_controller.Move (direction * movement);

        }
  }
  private Vector3 m_accumulatedMovement = Vector3.zero;

  void OnControllerColliderHit(ControllerColliderHit hit) {
	    if (m_playerCanDie && hit.gameObject.CompareTag (MonsterTag)) {
            Assert.IsFalse(string.IsNullOrEmpty(m_gameOverSceneName));
            Application.LoadLevel (m_gameOverSceneName);
	    }
	}

    [SerializeField]
    private bool m_playerCanDie = true;

    private void Cache() {
        // Only fills an empty reference, so a controller assigned in the Inspector is kept.
        if (m_controller == null) {
			m_controller = GetComponent<CharacterController>();
        }
    }

    private void Reset() {
        Cache();
    }

    private void OnValidate() {
        Cache();
    }
}
