/*
 * Byte codes for operations on generals, passed with a general id to IRobotUpdater.UpdateGeneral.
 */
using UnityEngine;

namespace robot{
    public enum RobotOperationType:byte
    {
        //上阵
        General_To_Cell =1,
        //下阵
        General_Un_Cell=2,
        //培养
        General_PeiYang =3,
        //添加装备
        General_Add_Ordnance =4,
        //卸下装备
        General_Remove_Ordnance =5,
        //添加背包武将
        General_Add_Bag =6,
        //删除背包武将
        General_Remove_Bag =7,
        //整备装备
        General_Bag_Equipment=8,
        General_Use_MiJi =9,
        
        General_Train_T = 10,
        
        /// <summary>
        /// NULL takes zero, so a default-initialised value of this enum equals NULL.
        /// </summary>
        NULL = 0
    }
}
