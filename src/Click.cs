/*
 * Records up to three fruit picks made by left-clicking tagged colliders, in click order, and
 * places a marker prefab at each hit point. Update casts a ray from the main camera through the
 * cursor and maps the hit tag to a fruit index from 0 to 6. It passes that index, with the running
 * pick count, to AddNumber, which fills the static answer array that Twinkle reads through
 * getAnswer. A collider tagged "reset" empties the slots, destroys objects tagged "Btn" and
 * restarts the count.
 */
using UnityEngine;
public class Click : MonoBehaviour
{
    //최대 정답 개수
    private int m_MaxAnswer = 3;
    //먼저 입력된 정답 개수
    private int m_AnswerNum;
    //사용자 정답
    private static int[] m_UserAnswer = new[] { 99, 99, 99 };
    //기본 회전값 쿼터니언
    private Quaternion m_DefaultRotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
    /// <summary>
    /// Marker prefabs for the first, second and third pick; each is spawned at the clicked point
    /// with no rotation.
    /// </summary>
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    /// <summary>
    /// Once three picks exist the call returns without changing anything, so extra clicks leave the
    /// answer as it is, though the caller still increments m_AnswerNum. currentNum and m_AnswerNum
    /// carry the same value here: the second fruit click writes slot 1 and spawns Btn2.
    /// </summary>
    private void AddNumber(int currentNum,Vector3 hitPoint, int tag)
    {
        if (currentNum >= m_MaxAnswer) return;
        m_UserAnswer[m_AnswerNum] = tag;
        if (currentNum == 0)
            Instantiate(Btn1, hitPoint, m_DefaultRotation);
        else if (currentNum == 1)
            Instantiate(Btn2, hitPoint, m_DefaultRotation);
        else if (currentNum == 2)
            Instantiate(Btn3, hitPoint, m_DefaultRotation);
        else
            m_UserAnswer[m_AnswerNum] = 99;
    }
    /// <summary>
    /// Returns the live static array, not a copy, so Twinkle sees picks as they are made; a slot
    /// still at 99 never equals a fruit index from 0 to 6.
    /// </summary>
    public static int[] getAnswer()
    {
        return m_UserAnswer;
    }
    // The picks are static: a newly loaded scene starts with empty slots, as after reset.
    void Start()
    {
        m_UserAnswer = new[] { 99, 99, 99 };
    }
    void Update()
    {
        
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePosition = Input.mousePosition;
            RaycastHit hit;
            // Only the nearest collider under the cursor counts, and clicks that hit nothing are
            // ignored.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit))
            {
                // This tag-to-index mapping (apple 0 through lemon 6) must follow the order of
                // Twinkle's point arrays, because ShowAnswer compares these numbers with the
                // indices it lit.
                if (hit.collider.gameObject.tag == "apple") {
                    AddNumber(m_AnswerNum, hit.point, 0);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "pineapple") {
                    AddNumber(m_AnswerNum, hit.point, 1);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "kiwi") {
                    AddNumber(m_AnswerNum, hit.point, 2);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "banana") {
                    AddNumber(m_AnswerNum, hit.point, 3);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "cherry") {
                    AddNumber(m_AnswerNum, hit.point, 4);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "grapes") {
                    AddNumber(m_AnswerNum, hit.point, 5);
                    m_AnswerNum++;
                }
                if (hit.collider.gameObject.tag == "lemon") {
                    AddNumber(m_AnswerNum, hit.point, 6);
                    m_AnswerNum++;
                }
                // Reset puts 99 back in every slot and sets the count to 0, so the next fruit
                // click fills slot 0 again.
                if (hit.collider.gameObject.tag == "reset") {
                    for (int i = 0; i < m_MaxAnswer; i++)
                        m_UserAnswer[i] = 99;
                    var Btndes = GameObject.FindGameObjectsWithTag("Btn");
                    foreach (var a in Btndes)
                        Destroy(a);
                    m_AnswerNum = 0;
                }

            }
        }
    }
}
