/*
 * Runs a polling loop that opens the raffle screen once the user holds the LOTTERY status. Awake
 * keeps this object alive across scene loads and starts Check. Each second Check tests the in-game
 * state, the status, scene loading and any raffle or report window already open. It then waits a
 * frame plus two seconds, repeats the tests, and calls WorldMapOpenStandalon.OpenRaffle only if
 * everything still passes.
 */
using UnityEngine;
using System.Collections;
using Logic;

public class LotteryCheck : MonoBehaviour {

    void Awake() {
        DontDestroyOnLoad(this.gameObject);
        Coroutine.DispatchService(Check(), null, null);
    }

    IEnumerator Check() {

        while (true) {

            yield return new WaitForMSeconds(1000);
            // Skips the cycle when outside the game, without the status, or while a scene is
            // loading.
            if (!ME.isInGame || !ME.user.status.CheckStatus("LOTTERY") || SceneM.IsLoading) {
                continue;
            }

            // No second raffle or report window is opened on top of an open one.
            if (InstanceRaffleUI.instance != null || ComfirmReport.instance != null) {
                continue;
            }

            yield return null;
            // double check,防止剧情还未生成完成就进来了
            yield return new WaitForMSeconds(2000);
            // 再tick 时，状态会发生改变
            if (!ME.isInGame || !ME.user.status.CheckStatus("LOTTERY")) {
                continue;
            }

            // 再tick到的时候，可能已经弹出页面了，再判断下
            // 中间隔过一帧，可能此帧判断时已经弹出页面了
            if (InstanceRaffleUI.instance != null || ComfirmReport.instance != null || SceneM.IsLoading) {
                continue;
            }

            // Waits as long as any high-priority resource downloads are pending.
            if(ResourceCtr.GetCount(ResourceCtr.PRIORITY.HIGHT) > 0) {
                continue;
            }

            // The loop keeps running after opening the raffle. The next open is prevented by the
            // window checks above, for as long as the raffle window exists.
            WorldMapOpenStandalon.OpenRaffle();
        }
    }
}
