using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's walking: while the pointer is held, the player moves toward it from the screen's
/// centre and shows the walking frames of that direction.
/// </summary>
public class char_controll : MonoBehaviour {

    public static char_controll char_control;

    public float speed = 0.05f;
    public float char_speed = 0.05f;
    public bool mouseDown;
    public Sprite SpriteSet;
    public SpriteRenderer TargetSpriteRenderer;
    public List<Sprite> m_spriteFrames = new List<Sprite>();

    // Walking frames shown so far; a new frame every 8 of them.
    private int m_walkFrame;

    public char_controll()
    {
        char_control = this;
    }

    /// <summary>
    /// Cuts SpriteSet into the hero sheet's 3 columns by 4 rows, top row first: rows down, left,
    /// right and up, so frame 1 faces the viewer and frame 11 is the last of the up row.
    /// </summary>
    public void CreateSpriteFrames()
    {
        foreach (Sprite frame in m_spriteFrames) Destroy(frame);
        m_spriteFrames.Clear();
        if (SpriteSet == null) return;
        float width = SpriteSet.rect.width / 3;
        float height = SpriteSet.rect.height / 4;
        for (int row = 0; row < 4; row++)
        {
            for (int col = 0; col < 3; col++)
            {
                Rect rect = new Rect(SpriteSet.rect.x + col * width, SpriteSet.rect.yMax - (row + 1) * height, width, height);
                Sprite sprite = Sprite.Create(SpriteSet.texture, rect, new Vector2(0.5f, 0f), 100f);
                sprite.name = SpriteSet.name + "_" + (row * 3 + col);
                m_spriteFrames.Add(sprite);
            }
        }
        TargetSpriteRenderer.sprite = m_spriteFrames[1];
    }

    void Update()
    {
        // A press over the settings button is not a walk.
        mouseDown = Input.GetMouseButton(0) && !PlayerHolder.SettingsButtonOver;
        if (mouseDown && speed > 0)
        {
            Vector3 direction = Input.mousePosition - new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            direction.z = 0;
            if (direction.x == 0 && direction.y == 0) return;
            direction.Normalize();
            transform.Translate(direction * speed);

            int row;
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                row = direction.x < 0 ? 1 : 2;
            else
                row = direction.y < 0 ? 0 : 3;
            m_walkFrame++;
            if (m_spriteFrames.Count == 12)
                TargetSpriteRenderer.sprite = m_spriteFrames[row * 3 + (m_walkFrame / 8) % 3];
        }
    }
}
