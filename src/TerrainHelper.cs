/*
 * Reads the active terrain's splat weights at a world position and picks the layer with the
 * largest weight. It maps that index to a TerrainType through SceneTexture, or logs an error and
 * uses concrete when SceneTexture is absent.
 */
using UnityEngine;

public class TerrainHelper
	{


		/// <summary>
		/// Shared by all calls and overwritten by each one. Only the first curretLen entries belong
		/// to the last sampled point.
		/// </summary>
		static float[] cellMix = new float[20];
		static int curretLen = 0;
		public static float[] GetTextureMix (Vector3 worldPos)
		{
			Terrain ter = Terrain.activeTerrain;
			TerrainData terrain = ter.terrainData;
			// 得到相对terrain的位置
			Vector3 terrainPos = ter.transform.position;
			// x轴映射纹理（大概）
			int mixX = (int)((worldPos.x - terrainPos.x) / terrain.size.x * terrain.alphamapWidth);
			// z轴映射纹理（大概）
			int mixY = (int)((worldPos.z - terrainPos.z) / terrain.size.z * terrain.alphamapHeight);
			// 得到坐标点几个纹理混合的比例
			
			float[,,] mix = terrain.GetAlphamaps (mixX, mixY, 1, 1);
			curretLen = mix.GetUpperBound (2) + 1;
			for (int i = 0; i < curretLen; i++) {
					cellMix [i] = (float)mix [0, 0, i];
			}
			return cellMix;
		}

		/// <summary>
		/// 获取混合权重最大的一个地图块的下标
		/// </summary>
		/// <param name="worldPos"></param>
		/// <returns></returns>
		public static int GetMainTexture (Vector3 worldPos)
		{
			float[] mix = GetTextureMix (worldPos);
			// Ties keep the lower index, and all-zero weights give 0.
			float maxMix = 0;
			int maxIndex = 0;
			// 混合数组长度 = splatPrototypes.Length

			for (int i = 0; i < curretLen; i++) {
				if (mix [i] > maxMix) {
					maxIndex = i;
					maxMix = mix [i];
				}
			}

			return maxIndex;
		}

		public static TerrainType GetTerrainType(Vector3 pos)
		{
			if (SceneTexture.instance != null) {
			    return SceneTexture.instance.textures [GetMainTexture (pos)];
			}else{
				Debug.LogError("场景地表未配置");
				return TerrainType.concrete;
			}
		}

}
