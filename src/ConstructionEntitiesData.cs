/*
 * A value type describing one constructed entity for display: its data type, two localization IDs
 * and an icon. Equality and hashing go field by field, so equal entries compare and hash alike.
 */
using System;
using System.Collections.Generic;
using Carbon.Core.Collections;
using Carbon.Attributes;

namespace Game.Common
{
    public struct ConstructionEntitiesData : IEquatable<ConstructionEntitiesData>
    {
        public ConstructionDataType DataType;
        public String EntityNameLocID;
        public String DataTypeInfoLocID;

        public StreamableAssetDescriptor EntityIcon;

        public ConstructionEntitiesData(ConstructionDataType dataType, String entityNameLocID, String infoLocID, 
            StreamableAssetDescriptor entityIcon)
        {
            DataType = dataType;
            EntityNameLocID = entityNameLocID;
            DataTypeInfoLocID = infoLocID;
            EntityIcon = entityIcon;
        }

        public override bool Equals(object obj)
        {
            // Returns false for null or for any boxed type other than ConstructionEntitiesData.
            // Otherwise it defers to the typed overload.
            return obj is ConstructionEntitiesData && Equals((ConstructionEntitiesData)obj);
        }

        public bool Equals(ConstructionEntitiesData other)
        {
            return DataType == other.DataType &&
                   EntityNameLocID == other.EntityNameLocID &&
                   DataTypeInfoLocID == other.DataTypeInfoLocID &&
                   EntityIcon.Equals(other.EntityIcon);
        }

        /// <summary>
        /// Folds the same four fields that Equals compares into a running value by
        /// multiply-and-add, so equal values get equal hashes. The multiplication can overflow,
        /// which wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1805255616;
            hashCode = hashCode * -1521134295 + DataType.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EntityNameLocID);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DataTypeInfoLocID);
            hashCode = hashCode * -1521134295 + EqualityComparer<StreamableAssetDescriptor>.Default.GetHashCode(EntityIcon);
            return hashCode;
        }

        /// <summary>
        /// True only when both localization IDs are non-empty and the icon reports itself valid.
        /// DataType is not checked.
        /// </summary>
        public bool Vaild()
        {
            return !String.IsNullOrEmpty(EntityNameLocID) && !String.IsNullOrEmpty(DataTypeInfoLocID) && EntityIcon.IsValid();
        }
    }
}
