using UnityEngine;

public class DestroyMySelf : AfterDelay
{
    public string NameOfFunction = "nothing";
    public int FunctionCallDelay = 0;
    public bool bRemainEffect = false;
    public bool bDead = false;

    protected override void execute()
    {
        // DestroyMySelf 스크립트를 수행하면
        //    내가 갖고있던 스크립트가 멀쩡하지가 않기 때문에
        //    내가 갖고있던 Object에서 치명적인 버그들이 발생할수 있기 때문에
        //    이에 대한 해결방법으로 Object를 위치이동 시킨다.(크게 덜 증가할 수 있는 방법인)

        // Remain : 위치이동만 시킴.
        // None Remain : Destroy Object

        // spark 
        if (bRemainEffect == true)
        {
            // The object is disabled and moved far off-screen rather than destroyed, so ReAlive
            // can bring it back.
            bDead = true;
            Animation ani = (Animation)gameObject.GetComponent(typeof(Animation));
            if (ani != null)
                ani.Stop();
            gameObject.SetActiveRecursively(false);
            //마지막 PenalTy 이펙트가 끝날때 GameObject.Destroy하면 다시 생성이 안됨
            Vector3 _pos = new Vector3(10240.0f, 10240.0f, gameObject.transform.position.z);
            gameObject.transform.position = _pos;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the code below still runs.
            GameObject.Destroy(gameObject);
            if (NameOfFunction.Equals("nothing") == true)
                return;

            // Names of five characters or fewer are ignored.
            if (NameOfFunction.Length <= 5)
                return;

            if (G5_OneLobby.inst != null)
            {
                G5_OneLobby.inst.Invoke(NameOfFunction, 0.0f);
            }
        }
    }

    public void ReAlive()
    {
        // Resets the timer so the delay runs again after revival.
        ReStart();
        bDead = false;
        gameObject.SetActiveRecursively(true);
    }
}
