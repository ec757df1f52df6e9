namespace MauiApp2.Models;

/// <summary>One segment of the dashboard's category chart: a category and its number of open tasks.</summary>
public record CategoryChartData(string Title, int Count);
