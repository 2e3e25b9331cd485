using UnityEngine;

public class SpriteLineRenderer : MonoBehaviour {
		
		public GameObject res;
		public Vector3 from;
		public Vector3 to;
		
		public void DrawLine(Vector3 from, Vector3 to){
			GameObject go= GameObject.Instantiate(res) as GameObject;
			UISprite sp = go.GetComponent<UISprite>();
			Common.AddToParent(sp.transform, transform);
			// The sprite is stretched to the length of the segment and rotated about its pivot,
			// which is placed at from.
			float dis = Vector3.Distance(from, to);
			
			sp.width = (int)dis;
			
			
			// Vector3.Angle gives no sign, so the sign comes from the y direction; a vertical line
			// uses the y direction, since x is zero.
			int angleSign = Vector3.Dot(new Vector3(0,1,0), to-from) <0?-1:1;
			
			if(to.x== from.x){
					
				
				if(to.y > from.y){
					angleSign = 1;
				}else {
					angleSign = -1;
				}
			}
			
			
			float ag = Vector3.Angle(new Vector3(1,0,0), to-from) * angleSign;
			sp.transform.localEulerAngles = new Vector3(0,0, ag);
			
			
			sp.transform.localPosition = from;
			
			
			
			this.from = from;
			this.to = to;
		}
		
		public void DrawLines(Vector3[] pos){
			//N 个点 N-1条直线
			if(pos!=null&&pos.Length>=2){
				for(int i=1;i<pos.Length;i++){
					// Each segment is drawn from the later point to the earlier one.
					DrawLine(pos[i], pos[i-1]);
				}
			}
		}
		
		void OnDestroy(){
			ResManager.RemoveUser(this);
			
		}
		
		void Awake(){
			res = Common.LoadResource("UI/UILine", this) as GameObject;
		}
		
		
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
