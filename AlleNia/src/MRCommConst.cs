/*
 * Holds host model names as public const strings in a nested class. Because they are const, their
 * values are compiled into any code that uses them, so changing one needs that code rebuilt too.
 */
using System;

namespace Quavito.AlleNia
{
     public class MRCommConst
     {
             /// <summary>
             /// Empty; the class only carries the nested constants.
             /// </summary>
             public MRCommConst()
             {
             }

             /// <summary>
             /// Values keep their exact spelling and case, such as the lowercase s in some names.
             /// Case-sensitive comparisons must match it.
             /// </summary>
             public class MRCommHostModel
             {
                 public const String MRCOMM_HOSTMODEL_BC5500 = "BC-5500";
                 public const String MRCOMM_HOSTMODEL_BC5200 = "BC-5200";
                 public const String MRCOMM_HOSTMODEL_BC5800 = "BC-5800";
                 public const String MRCOMM_HOSTMODEL_BC5600 = "BC-5600";
                 public const String MRCOMM_HOSTMODEL_BC5300 = "BC-5300";
                 public const String MRCOMM_HOSTMODEL_BC5380 = "BC-5380";
                 public const String MRCOMM_HOSTMODEL_BC5100 = "BC-5100";
                 public const String MRCOMM_HOSTMODEL_BC5180 = "BC-5180";
                 public const String MRCOMM_HOSTMODEL_BC3600 = "BC-3600";
                 public const String MRCOMM_HOSTMODEL_BC5310 = "BC-5310";
                 public const String MRCOMM_HOSTMODEL_BC5390 = "BC-5390";
                 public const String MRCOMM_HOSTMODEL_BC5000 = "BC-5000";
                 public const String MRCOMM_HOSTMODEL_BC5000Vet = "BC-5000Vet";
                 public const String MRCOMM_HOSTMODEL_BC5150 = "BC-5150";
                 public const String MRCOMM_HOSTMODEL_BC20S = "BC-20s";
                 public const String MRCOMM_HOSTMODEL_BC21S = "BC-21s";
                 public const String MRCOMM_HOSTMODEL_BC30S = "BC-30s";
                 public const String MRCOMM_HOSTMODEL_BC30Vet = "BC-30Vet";
                 public const String MRCOMM_HOSTMODEL_BC31S = "BC-31s";
             }
     }
}
