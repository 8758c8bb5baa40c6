/*
 * Keeps a per-group permission table for each of two window types and answers whether a user-group
 * mask may perform an operation. Each class holds a list of group entries; each entry pairs a
 * group ID with a dictionary from the class's own Operation enum to an allowed flag. The
 * constructors seed one administrator entry, and Adjust can only append entries after it, so that
 * entry is always checked first. Verify and Adjust both pick groups with a bit-subset test against
 * the caller's mask, walking the list in order. Adjust either rewrites the flag in the first
 * matching entry or appends a new entry for exactly the given mask.
 */
using System;
using System.Collections.Generic;


namespace LabInfoSystem.FunctionLayer.AccessControl
{

    /// <summary>
    /// Permissions for a plain form: only showing and closing the window are controlled, and only
    /// the administrator entry exists until Adjust adds others.
    /// </summary>
    public class FormAccessControl : IAccessControl
    {
        public enum Operation
        {
            ShowWindow = 1,

            CloseWindow = 2,
        }
        /// <summary>
        /// Holds the type the permissions belong to: this class's own type from the parameterless
        /// constructor, or the supplied form type from the other one.
        /// </summary>
        private Type objType;

        /// <summary>
        /// Enum member names in declaration order, computed once and returned as-is by
        /// OperationName, so callers receive this same array.
        /// </summary>
        private string[] m_OperationName;
        
        /// <summary>
        /// Group entries in insertion order; the first entry whose ID bits are all present in the
        /// caller's mask decides Verify and receives Adjust's change.
        /// </summary>
        private List<GroupACL<Operation>> GroupList =
            new List<GroupACL<Operation>>();

        public FormAccessControl()
        {
            objType = this.GetType();
            // GroupACL is filled field by field without new, so it is a struct; its ACL is a
            // dictionary reference, which lets later edits made through copies reach the stored
            // entry.
            GroupACL<Operation> group;
            group.GroupID = UserGroup.AdministratorGroup;
            group.ACL = new Dictionary<Operation, bool>();
            group.ACL.Add(Operation.ShowWindow, true);
            group.ACL.Add(Operation.CloseWindow, true);
            GroupList.Add(group);
            m_OperationName = Enum.GetNames(typeof(Operation));
        }

        /// <summary>
        /// Same seeding as the parameterless constructor, but records the given form type instead
        /// of this class's type.
        /// </summary>
        public FormAccessControl(Type FormType)
        {
            GroupACL<Operation> group;
            group.GroupID = UserGroup.AdministratorGroup;
            group.ACL = new Dictionary<Operation, bool>();
            group.ACL.Add(Operation.ShowWindow, true);
            group.ACL.Add(Operation.CloseWindow, true);
            GroupList.Add(group);
            m_OperationName = Enum.GetNames(typeof(Operation));
            objType = FormType;
        }

        #region IAccessControl 成员

        string[] IAccessControl.OperationName
        {
            get { return m_OperationName; }
        }

        /// <summary>
        /// Only the first matching group is consulted: its stored flag is returned, and if it has
        /// no entry for the operation the answer is false even when a later group would allow it.
        /// </summary>
        bool IAccessControl.Verify<T>(T operation, UserGroup usergroupId)
        {
            bool rslt = false;
            Operation Item;
            foreach (GroupACL<Operation> group in GroupList)
            {
                // Subset test: a group with ID bits 0b0100 matches a caller mask 0b0110 but not
                // 0b0010, and a group whose ID is 0 matches every mask.
                if ((group.GroupID & usergroupId) == group.GroupID)
                {
                    // Convert.ChangeType returns the value unchanged when T is already Operation;
                    // for other argument types, such as int or string, it throws
                    // InvalidCastException, which Verify does not catch.
                    Item = (Operation)Convert.ChangeType(operation, typeof(Operation));
                    try
                    {
                        rslt = group.ACL[Item];
                        break;
                    }
                    catch (KeyNotFoundException)
                    {
                        rslt = false;
                        break;
                    }

                }
            }

            return rslt;
        }

        /// <summary>
        /// Accepts an Operation or a value whose text is an Operation name or number; it returns
        /// false only when the first conversion fails with something other than
        /// InvalidCastException.
        /// </summary>
        bool IAccessControl.Adjust<T>(T operation, UserGroup usergroupId, bool Enable)
        {
            Operation Item;
            try
            {
                Item = (Operation)Convert.ChangeType(operation, typeof(Operation));
            }
            catch (InvalidCastException)
            {
                // A string such as "CloseWindow" or an int such as 2 lands here, because
                // Convert.ChangeType will not produce an enum; the text is then parsed by name or
                // by number.
                string itemString = (string)Convert.ChangeType(operation, typeof(string));
                Item = (Operation)Enum.Parse(typeof(Operation), itemString);
            }
            catch (Exception ex)
            {
                return false;
            }
            bool rslt = false;

            foreach (GroupACL<Operation> group in GroupList)
            {
                if ((group.GroupID & usergroupId) == group.GroupID)
                {
                    // The indexer inserts the key if it is missing; because ACL is a shared
                    // dictionary reference, writing through the foreach copy updates the stored
                    // entry.
                    group.ACL[Item] = Enable;
                    rslt = true;
                    break;
                }
            }

            // No group matched, so a new entry is appended with exactly the caller's mask and only
            // this operation; since it goes after earlier entries, a mask that also holds an
            // earlier entry's bits is still decided by that earlier entry.
            if (!rslt)
            {
                GroupACL<Operation> group;
                group.GroupID = usergroupId;
                group.ACL = new Dictionary<Operation, bool>();
                group.ACL.Add(Item, Enable);
                GroupList.Add(group);
                rslt = true;
            }

            return rslt;
        }

        #endregion
    }


    /// <summary>
    /// Permissions for the main MDI window; unlike FormAccessControl, it accepts only Operation or
    /// string arguments and never permits NoOperation.
    /// </summary>
    public class MDIFormAccessControl:IAccessControl
    {
        public enum Operation
        {
            NoOperation=0,
            ShowInspectWindow=1,
            ShowBaseDataSettingMenu=2,
        }

        
        /// <summary>
        /// Enum names in declaration order, used by the constructor to seed the administrator entry
        /// and returned as-is by OperationName.
        /// </summary>
        private string[] m_OpetionName;

       
        private List<GroupACL<Operation>> GroupList =
                  new List<GroupACL<Operation>>();

        public MDIFormAccessControl()
        {
            m_OpetionName =  Enum.GetNames(typeof(Operation));
            GroupACL<Operation> group;
            group.GroupID = UserGroup.AdministratorGroup;
            group.ACL = new Dictionary<Operation, bool>();
            Operation OptionItem;
            foreach (string item in m_OpetionName)
            {
                // Parsing each name back grants the administrator every member, NoOperation
                // included, so new enum members are granted to it as well.
                OptionItem = (Operation)Enum.Parse(typeof(Operation), item);
                group.ACL.Add(OptionItem, true);
            }
          
            this.GroupList.Add(group);
        }

        #region IAccessControl 成员

        /// <summary>
        /// Scans every matching group and stops at the first that allows the operation; a group
        /// with no entry for it is skipped, so a later group can still grant it.
        /// </summary>
        bool IAccessControl.Verify<T>(T operation, UserGroup usergroupId)
        {
            bool rslt = false;
             Operation item=Operation.NoOperation;
            try
            {
                // Only T exactly Operation or string is recognised; for any other T the item stays
                // NoOperation and the result is false, and an unknown name makes Enum.Parse throw,
                // which the outer catch turns into false.
                if (typeof(T) == typeof(Operation))
                {
                    item = (Operation)Convert.ChangeType(operation, typeof(Operation));
                }
                if (typeof(T) == typeof(string))
                {
                    string iString = (string)Convert.ChangeType(operation, typeof(string));
                    item = (Operation)Enum.Parse(typeof(Operation), iString);
                }
                if (item != Operation.NoOperation)
                {
                    foreach (GroupACL<Operation> group in GroupList)
                    {
                        if ((group.GroupID & usergroupId) == group.GroupID)
                        {
                            try
                            {
                                rslt = group.ACL[item];
                                if (rslt)
                                    break;
                            }
                            catch (KeyNotFoundException)
                            {

                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                rslt = false;
            }
            
            return rslt;
        }

        /// <summary>
        /// Uses the same conversion rules as Verify; NoOperation, other argument types and unknown
        /// names return false and change nothing, otherwise the first matching group's flag is set
        /// or a new entry for exactly this mask is appended.
        /// </summary>
        bool IAccessControl.Adjust<T>(T operation, UserGroup usergroupId, bool Enable)
        {
            bool rslt=false;
            GroupACL<Operation> group;
            Operation item=Operation.NoOperation;
            try
            {
                if (typeof(T) == typeof(Operation))
                {
                    item = (Operation)Convert.ChangeType(operation, typeof(Operation));
                }
                if (typeof(T) == typeof(string))
                {
                    string iString = (string)Convert.ChangeType(operation, typeof(string));
                    item = (Operation)Enum.Parse(typeof(Operation), iString);
                }
                if (item != Operation.NoOperation)
                {
                    foreach (GroupACL<Operation> grp in GroupList)
                    {
                        if ((grp.GroupID & usergroupId) == grp.GroupID)
                        {
                            // Writes through the struct copy's dictionary reference, so the entry
                            // held in GroupList changes.
                            grp.ACL[item] = Enable;

                            rslt = true;
                            break;
                        }
                    }

                    if (!rslt)
                    {
                        group.GroupID = usergroupId;
                        group.ACL = new Dictionary<Operation, bool>();
                        group.ACL.Add(item, Enable);
                        GroupList.Add(group);
                        rslt = true;
                    }
                }
               
            }
            catch (Exception ex)
            {
                rslt = false;
            }
          
            return rslt;
        }

        string[] IAccessControl.OperationName
        {
            get { return m_OpetionName; }
        }

        #endregion
    }
}
