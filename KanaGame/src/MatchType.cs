/// <summary>
/// 三つのマッチする方法。
/// </summary>
public enum MatchType{Match2 = 2,Match3 = 3, Match4= 4}
