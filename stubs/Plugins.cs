// Stand-ins for the third-party plug-ins the scripts import or call. Boo.Lang is not served, and
// UnityScript.Lang, the GameSparks namespaces and GoogleMobileAds.Api are only imported.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, object right) => left + right;
    }
}

namespace UnityScript.Lang { }
namespace GameSparks.Api.Requests { }
namespace GameSparks.Api.Responses { }
namespace GameSparks.Api.Messages { }
namespace GameSparks.Core { }
namespace GoogleMobileAds.Api { }
