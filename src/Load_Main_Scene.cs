using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class Load_Main_Scene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load_Wait());//코루틴 함수를 실행시키는 함수
    }
    public IEnumerator Load_Wait()//게임 실행 후 인트로 영상 재생 후 로딩씬으로 넘어갈때 까지의 시간 확인
    {
        yield return new WaitForSeconds(1.0f);//1초 기다리며 코루틴 강제 일시정지 이때까지 인트로 진행
        // Index 1 follows the Build Settings order; reordering scenes there changes which scene
        // loads after the wait.
        SceneManager.LoadScene(1);//로딩 씬으로 넘어감
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
