// Stand-in for the app's astrology calculation and prediction services (Horo/*, panchang/*,
// Common/*, Pred/*, match/*, Muhurta/*, Lalkitab/*, numero/*, ...): the chart and panchang routes
// are in Charts.cs, the prediction routes in their own file.
namespace ApiServer
{
    public static partial class Routes
    {
        static partial void AddAstrologyRoutes()
        {
            AddChartRoutes();
            AddPredictionRoutes();
        }

        static partial void AddChartRoutes();
        static partial void AddPredictionRoutes();
    }
}
