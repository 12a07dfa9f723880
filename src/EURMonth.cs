/// <summary>
/// The months by number (1 January … 12 December), as the European date format writes them: a
/// month shown as (EURMonth)date.Month reads "Mar".
/// </summary>
public enum EURMonth
{
    Jan = 1,
    Feb,
    Mar,
    Apr,
    May,
    Jun,
    Jul,
    Aug,
    Sep,
    Oct,
    Nov,
    Dec,
}
