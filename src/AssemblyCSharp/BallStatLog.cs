/*
 * Records a position, a rotation and an ingame value for each of 16 balls in fixed arrays indexed
 * 0 to 15; any index outside that range throws IndexOutOfRangeException.
 */
using UnityEngine;

namespace AssemblyCSharp{
    public class BallStatLog {

        public Vector3[] ballstatpos = new Vector3[16];
        public Vector3[] ballstatrotate = new Vector3[16];
        public int[] ingame = new int[16];
        
        public BallStatLog(){
            for(int i=0; i<16; i++){
                ballstatpos[i]=new Vector3();
                ballstatrotate[i]= new Vector3();
            }
        }

        /// <summary>
        /// x and y are scaled by 10, and z is 10 when outwall is true and 0 otherwise; for example,
        /// vin (0.3, -0.1) with outwall true stores (3, -1, 10). Vector3 is a struct, so these
        /// writes change the array element in place.
        /// </summary>
        public void registerPosLog(int i, myVec vin, bool outwall){
                ballstatpos[i].x=10*(float)vin.x;
                ballstatpos[i].y=10*(float)vin.y;
                if(outwall){ 
                    ballstatpos[i].z=10f;
                }else{ 
                    ballstatpos[i].z=0f;
                }
        }
         /// <summary>
         /// Unlike registerPosLog, the rotation is copied without scaling and all three components
         /// are kept.
         /// </summary>
         public void registerRotateLog(int i, myVec vin){
            
                ballstatrotate[i].x=(float)vin.x;
                ballstatrotate[i].y=(float)vin.y;
                ballstatrotate[i].z=(float)vin.z;
        }
        public void registerIngame(int i, int game){
            ingame[i]=game;
        }

    }
    
}
