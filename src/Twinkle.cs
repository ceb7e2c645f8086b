/*
 * Runs one timed memory round. At start it picks three fruit indices and lights the matching
 * sprite in each of three sprite rows, then flickers those sprites between black and white as a
 * countdown runs. When under three seconds remain, it compares the player's picks from
 * Click.getAnswer with the chosen indices and shows a correct or wrong marker for each slot. Once
 * the timer passes zero it reloads scene 0, which starts a new round. State lives in instance
 * fields, so the reload also resets the timer and flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Twinkle : MonoBehaviour
{
    /// <summary>
    /// Three rows of fruit sprites, one per answer slot; each row needs at least seven entries,
    /// indexed 0–6 in the same order as Click's tag mapping.
    /// </summary>
    public GameObject[] point1;
    public GameObject[] point2;
    public GameObject[] point3;

    /// <summary>
    /// Seconds left in the round, counted down every frame by RefreshChecking.
    /// </summary>
    private float m_Timer = 13;
    private bool m_AnswerTime = false;
    private bool m_Restart = false;
    /// <summary>
    /// Starts true, so the chosen sprites are black for the first second, before RefreshChecking
    /// reaches its first band at 12 seconds.
    /// </summary>
    private bool m_IsDarkTime = true;
    /// <summary>
    /// InitRandom overwrites these in Start; {3,1,4} only holds before that.
    /// </summary>
    private int[] m_NextTurnFruit = new int[] { 3, 1, 4 };

    /// <summary>
    /// For slot i it turns the sprite at index m_NextTurnFruit[i] in row i white and sets its
    /// sortingOrder to 1, so it draws above sprites with a lower order in the same sorting layer.
    /// Values outside 0–6 match no case and change nothing. For example, {2,6,2} lights point1[2],
    /// point2[6] and point3[2].
    /// </summary>
    private void RefreshFruit()
    {

        for (int i = 0; i < 3; i++)
        {
            switch (m_NextTurnFruit[i])
            {

                case 0:
                    // 1번째 x
                    if (i == 0) { point1[0].GetComponent<SpriteRenderer>().color = Color.white; point1[0].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[0].GetComponent<SpriteRenderer>().color = Color.white; point2[0].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[0].GetComponent<SpriteRenderer>().color = Color.white; point3[0].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 1:
                    // 1번째 x
                    if (i == 0) { point1[1].GetComponent<SpriteRenderer>().color = Color.white; point1[1].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[1].GetComponent<SpriteRenderer>().color = Color.white; point2[1].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[1].GetComponent<SpriteRenderer>().color = Color.white; point3[1].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 2:
                    // 1번째 x
                    if (i == 0) { point1[2].GetComponent<SpriteRenderer>().color = Color.white; point1[2].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[2].GetComponent<SpriteRenderer>().color = Color.white; point2[2].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[2].GetComponent<SpriteRenderer>().color = Color.white; point3[2].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 3:
                    // 1번째 x
                    if (i == 0) { point1[3].GetComponent<SpriteRenderer>().color = Color.white; point1[3].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[3].GetComponent<SpriteRenderer>().color = Color.white; point2[3].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[3].GetComponent<SpriteRenderer>().color = Color.white; point3[3].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 4:
                    // 1번째 x
                    if (i == 0) { point1[4].GetComponent<SpriteRenderer>().color = Color.white; point1[4].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[4].GetComponent<SpriteRenderer>().color = Color.white; point2[4].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[4].GetComponent<SpriteRenderer>().color = Color.white; point3[4].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 5:
                    // 1번째 x
                    if (i == 0) { point1[5].GetComponent<SpriteRenderer>().color = Color.white; point1[5].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    if (i == 1) { point2[5].GetComponent<SpriteRenderer>().color = Color.white; point2[5].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    if (i == 2) { point3[5].GetComponent<SpriteRenderer>().color = Color.white; point3[5].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;
                case 6:
                    // 1번째 x
                    if (i == 0) { point1[6].GetComponent<SpriteRenderer>().color = Color.white; point1[6].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 2번째 y
                    else if (i == 1) { point2[6].GetComponent<SpriteRenderer>().color = Color.white; point2[6].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    // 3번째 z
                    else { point3[6].GetComponent<SpriteRenderer>().color = Color.white; point3[6].GetComponent<SpriteRenderer>().sortingOrder = 1; }
                    break;


            }
        }

    }

    /// <summary>
    /// Traced from 13: between 13 and 12 no band matches, so the dark flag keeps its start value.
    /// Then come light (12–11), dark (11–10), light (10–9), dark (9–8), light (8–6) and dark (6–3),
    /// and from 3 to 0 it is light with answer time on. The answer and restart flags are only set,
    /// never cleared, so they stay on until the scene reloads.
    /// </summary>
    private void RefreshChecking()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer < 0) { m_Restart = true; }
        else if (m_Timer < 3) { m_IsDarkTime = false; m_AnswerTime = true; }
        else if (m_Timer < 6) { m_IsDarkTime = true; }
        else if (m_Timer < 8) { m_IsDarkTime = false; }
        else if (m_Timer < 9) { m_IsDarkTime = true; }
        else if (m_Timer < 10) { m_IsDarkTime = false; }
        else if (m_Timer < 11) { m_IsDarkTime = true; }
        else if (m_Timer < 12) { m_IsDarkTime = false; }
    }
    /// <summary>
    /// Integer Random.Range excludes its upper bound, giving 100–776. The hundreds digit minus one
    /// yields 0–6, and the other two slots are reduced mod 7 to 0–6. For example, 345 gives 3−1=2,
    /// 34%7=6 and 345%7=2, so {2,6,2}; slots may repeat.
    /// </summary>
    private void InitRandom()
    {
        int selectFruit = Random.Range(100, 777);
        m_NextTurnFruit[0] = selectFruit / 100 - 1 ;
        m_NextTurnFruit[1] = (selectFruit / 10) % 7 ;
        m_NextTurnFruit[2] = selectFruit % 7 ;
    }
    /// <summary>
    /// Called every frame of the answer time. For each slot it whitens either the correct or the
    /// wrong marker, found as a root object by exact name, so the scene needs root objects with
    /// those names; a slot left at 99 counts as wrong.
    /// </summary>
    private void ShowAnswer()
    {
        int[] userAnswer = Click.getAnswer();
        if(userAnswer[0] == m_NextTurnFruit[0]) { GameObject.Find("/correct").GetComponent<SpriteRenderer>().color = Color.white; }
        else { GameObject.Find("/wrong").GetComponent<SpriteRenderer>().color = Color.white; }
        if (userAnswer[1] == m_NextTurnFruit[1]) { GameObject.Find("/correct (1)").GetComponent<SpriteRenderer>().color = Color.white; }
        else { GameObject.Find("/wrong (1)").GetComponent<SpriteRenderer>().color = Color.white; }
        if (userAnswer[2] == m_NextTurnFruit[2]) { GameObject.Find("/correct (2)").GetComponent<SpriteRenderer>().color = Color.white; }
        else { GameObject.Find("/wrong (2)").GetComponent<SpriteRenderer>().color = Color.white; }
    }

    /// <summary>
    /// The choice must come first, because RefreshFruit reads m_NextTurnFruit.
    /// </summary>
    void Start()
    {
        InitRandom();
        RefreshFruit();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer advances before colors are applied, so this frame's band decides black or
        // white.
        RefreshChecking();

        // Only the three chosen sprites are recolored each frame; the other sprites keep the color
        // the scene gave them.
        if (m_IsDarkTime)
        {
            point1[m_NextTurnFruit[0]].GetComponent<SpriteRenderer>().color = Color.black;
            point2[m_NextTurnFruit[1]].GetComponent<SpriteRenderer>().color = Color.black;
            point3[m_NextTurnFruit[2]].GetComponent<SpriteRenderer>().color = Color.black;
        }
        else
        {
            point1[m_NextTurnFruit[0]].GetComponent<SpriteRenderer>().color = Color.white;
            point2[m_NextTurnFruit[1]].GetComponent<SpriteRenderer>().color = Color.white;
            point3[m_NextTurnFruit[2]].GetComponent<SpriteRenderer>().color = Color.white;
        }

        if (m_AnswerTime) {
            ShowAnswer();
        }

        // Reloading scene 0 recreates this object with fresh fields, and a Click in the loaded
        // scene empties the shared picks in its Start.
        if (m_Restart)
            SceneManager.LoadScene(0);

    }
}
