/*
 * Plain mutable 3D vector of doubles; the default constructor leaves all components zero.
 */
using UnityEngine;
namespace AssemblyCSharp
{
    public class myVec
    { 
        public double x, y, z;
        public myVec(){}
        public myVec(double x, double y, double z){this.x = x; this.y = y; this.z = z;}
    }
}
