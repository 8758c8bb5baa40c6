using System.Data.Common;


namespace Quavito.DAL
{
}
