/*
 * Draws lightning from this object to each receiver using child LineRenderers.
 * InitialiseLineRenderers destroys the existing child renderers and creates branchesPerReceiver
 * renderers for each receiver. Update, throttled by lightningFrequency, rebuilds each bolt as a
 * straight line split into sectionsPerBranch points, with random jitter on the inner points.
 * Renderers are indexed receiver by receiver and then branch by branch, so the receiver array and
 * branch count are tied to the renderers made in Start.
 */
using UnityEngine;

public class LightningEmitter : MonoBehaviour 
{
    public Material lightningMaterial;
    public GameObject[] lightningReceivers;

    public int branchesPerReceiver = 1;
    public int sectionsPerBranch = 10;
    public float lightningBoltJitter = 5f;
    public float lightningWidth = 1f;
    public float lightningFrequency = 60.0f;
	
	private LineRenderer[] lineRenderers;
	
	private float timeCount = 0
		;
	void Start()//初始化数据
	{
	    if (lightningReceivers.Length < 1)
	    {
	        Debug.LogWarning("No receivers assigned to the Lightning Emitter.");
	        Destroy(this);
	    }
        InitialiseLineRenderers();
	}
	
	void Update()
	{
        //Update Lightning

        timeCount += Time.deltaTime;
        // With frequency 60 the bolt is redrawn at most every 1/60 ≈ 0.0167 s; timeCount resets to
        // 0, so the leftover time is dropped.
        if (timeCount < 1 / this.lightningFrequency)
        {
            return;
        }
        timeCount = 0;
		int iCounter = 0;
		for(int i = 0; i < lightningReceivers.Length; i++)
		{
            if (lightningReceivers[i] == null) continue;

			// Example with sectionsPerBranch 10: inner points j = 1..8 sit at 1/10..8/10 of the
			// way, and index 9 is set to the receiver itself.
			Vector3 posDifference = (lightningReceivers[i].transform.position - transform.position) / sectionsPerBranch;
            Vector3[] positions = new Vector3[this.sectionsPerBranch];
			for(int j = 1; j < positions.Length - 1; j++)
			{
				positions[j] = transform.position + (posDifference * j);
			}
			
	        for(int j = 0; j < branchesPerReceiver; j++)
	        {
	            // Unity's null check skips a destroyed renderer, but iCounter still advances so
	            // later indices stay matched.
	            if(lineRenderers[iCounter])
	            {
	                //Reassign Lightning Bolt Path
	                lineRenderers[iCounter].SetPosition(0, transform.position);
	                lineRenderers[iCounter].SetPosition(positions.Length - 1, lightningReceivers[i].transform.position);
	                // Width is reapplied on every redraw, so changes to lightningWidth show up
	                // without reinitialising.
	                lineRenderers[iCounter].SetWidth(lightningWidth, lightningWidth);
	
	                for(int k = 1; k < this.sectionsPerBranch - 1; k++)
	                {
	                    lineRenderers[iCounter].SetPosition(k, AddVectorJitter(positions[k], lightningBoltJitter));
	                }
	            }
	            iCounter++;
	        }
	    }
	    }

    //给位置添加一个jitter的微小变动
    public Vector3 AddVectorJitter(Vector3 vector, float jitter)
    {
        // Each axis gets an independent offset in [-jitter, jitter], so the point moves within a
        // cube of side 2 × jitter.
        vector += Vector3.left * UnityEngine.Random.Range(-jitter, jitter);
        vector += Vector3.up * UnityEngine.Random.Range(-jitter, jitter);
        vector += Vector3.forward * UnityEngine.Random.Range(-jitter, jitter);
        return vector;
    }
	
	public void InitialiseLineRenderers()
	{
        // Removes renderers left from an earlier call so repeated calls don't pile up bolts.
        this.lineRenderers = this.gameObject.GetComponentsInChildren<LineRenderer>();
        if (lineRenderers != null)
        {
            for (int i = 0; i < lineRenderers.Length; i++)
                DestroyImmediate(lineRenderers[i].gameObject);
            lineRenderers = null;
        }

		// Example: 2 receivers × 3 branches create 6 children named "Line Renderer 1" to "Line
		// Renderer 6".
		for(int i = 0; i < branchesPerReceiver*lightningReceivers.Length; i++)
		{
			GameObject lineRendererObject = new GameObject();
			lineRendererObject.transform.parent = this.gameObject.transform;
			lineRendererObject.name = "Line Renderer " + (i + 1);
			
			lineRendererObject.AddComponent<LineRenderer>();
		}
		
        this.lineRenderers = this.gameObject.GetComponentsInChildren<LineRenderer>();
		
		for(int i = 0; i < lineRenderers.Length; i++)
		{
			lineRenderers[i].castShadows = false;
			lineRenderers[i].receiveShadows = false;
			lineRenderers[i].material = this.lightningMaterial;
			// The vertex count matches indices 0..sectionsPerBranch-1, which Update writes.
			lineRenderers[i].SetVertexCount(this.sectionsPerBranch);
			lineRenderers[i].SetWidth(lightningWidth, lightningWidth);
		}
	}
	
	void InitialiseLights()
	{
        
	}

    void RandomiseLights()
	{
        
	}
}
