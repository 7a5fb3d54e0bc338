/*
 * Finds which terrain texture dominates at a world position. GetTextureMix reads the splat weights
 * of one alphamap cell, and GetMainTexture returns the index of the largest weight.
 */
using UnityEngine;

public class TerrainSurface : MonoBehaviour {
	
	public static float[] GetTextureMix(Vector3 worldPos){
		Terrain ter = Terrain.activeTerrain;
		TerrainData terData = ter.terrainData;
		Vector3 terPos = ter.transform.position;
		
		// Converts the offset from the terrain origin to alphamap cells; for example, x = 50 on a
		// terrain 100 wide with a 512-wide map gives cell 256.
		int mapX = (int)(((worldPos.x-terPos.x)/terData.size.x)*terData.alphamapWidth);
		int mapZ = (int)(((worldPos.z-terPos.z)/terData.size.z)*terData.alphamapHeight);
		
		float[,,] splatmapData = terData.GetAlphamaps(mapX,mapZ,1,1);
		
		float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];

		for(int i= 0; i < cellMix.Length; i++){
			
			cellMix[i] = splatmapData[0,0,i];
			
		}
		
		return cellMix;
		
	}
	public static int GetMainTexture(Vector3 worldPos){
		
		float[] mix = GetTextureMix(worldPos);
		
		float maxMix = 0;
		int maxIndex = 0;
		for(int n = 0; n < mix.Length; n++){
			// The strict comparison keeps the lowest index on ties, and the method returns 0 if
			// every weight is 0.
			if(mix[n] > maxMix){
				maxIndex = n;
				maxMix  = mix[n];
			}
		}
		
		return maxIndex;
		
		
	}

}
