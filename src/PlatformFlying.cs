/*
 * Bobs the object vertically about its start position: a new target offset in [Ymin, Ymax] is
 * drawn each second, and the current offset eases toward it.
 */
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

public class PlatformFlying : MonoBehaviour {
Vector3 TrPos = Vector3.zero;
			private float Timer;
			public float Ymax = 0.5f;
			public float Ymin = -0.5f;
			private float newY;
			private float CurY;
			public float dump = 0.1f;
		void Start () {
			TrPos = transform.position;
			newY = Random.Range(Ymin,Ymax);
		}
			
			// Update is called once per frame
			void Update () {
			Timer+=Time.deltaTime;
			if(Timer >= 1){
			Timer = 0;
			newY = Random.Range(Ymin,Ymax);
		 }
			// At 60 fps with dump 0.1, each frame closes about 0.17% of the remaining gap.
			CurY = Mathf.Lerp(CurY,newY,Time.deltaTime*dump);
			transform.position = new Vector3(TrPos.x,TrPos.y+CurY,TrPos.z);
		}

}
