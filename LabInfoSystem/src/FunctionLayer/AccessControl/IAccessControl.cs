/*
 * Declares role-based access checks. UserGroup bit flags name the roles, GroupACL maps operations
 * of any key type to an allowed flag for one group, and IAccessControl verifies or changes one
 * operation's permission for a group.
 */
using System;
using System.Collections.Generic;

namespace LabInfoSystem.FunctionLayer.AccessControl
{
    /// <summary>
    /// Each member is its own bit, so groups combine with the | operator; no member has the value
    /// 0, so default(UserGroup) matches none of them.
    /// </summary>
    [Serializable, Flags]
    public enum UserGroup 
    {
        AdministratorGroup = 0x0001,

        InputGroup = 0x0002,

        AuditingGroup = 0x0004,

        SystemSetUpGroup = 0x0008,

        DataManageGroup = 0x0010,

        NonePower = 0x0020
    }
    public struct GroupACL<T>
    {
        public UserGroup GroupID;
        public Dictionary<T, bool> ACL;

    }
    //访问控制接口
    public interface IAccessControl
    {
        bool Verify<T>(T operation, UserGroup usergroupID);

        bool Adjust<T>(T operation, UserGroup usergroupID, bool Enable);

        string[] OperationName{get;}
    }
}
