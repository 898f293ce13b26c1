// Stand-ins for the third-party plug-ins the scripts only import: the GameSparks namespaces and
// GoogleMobileAds.Api.
namespace GameSparks.Api.Requests { }
namespace GameSparks.Api.Responses { }
namespace GameSparks.Api.Messages { }
namespace GameSparks.Core { }
namespace GoogleMobileAds.Api { }
