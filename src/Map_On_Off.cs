using System.Collections.Generic;
using UnityEngine;

public class Map_On_Off : MonoBehaviour
{
    //여러장의 맵을 플레이어와의 거리에 따라 활성화 여부를 확인 하기위한 클래스
    public Transform player_pos;
    public static List<Map_On_Off> maps = new List<Map_On_Off>(100);//맵들을 리스트 구조화 

    private void Start()
    {
        player_pos = Player_Stat.PlayerStat.Player_obj.transform;
        maps.Add(this);
    }

    private void OnDestroy()
    {
        maps.Remove(this);
    }

    public void ON_OFF()//ON_OFF를 호출할 경우 플레이어와의 거리가 25 이하이면 On 초과하면 OFF하는 함수
    {
        Vector3 map_Q = new Vector3(4,-4,0);
        // Measured from the pivot plus (4,-4). Inactive sections run no updates, so ON_OFF must be
        // called externally, e.g. through maps.
        if (Vector3.Distance(player_pos.position, transform.position + map_Q) > 25.0f) gameObject.SetActive(false);
        else gameObject.SetActive(true);
    }
}
