/// <summary>
/// Holds a fixed set of CompositeKey values, one per public readonly field, each built in the
/// constructor from a signed 32-bit number and a small second number. Only the constructor fills
/// the table. It assigns every key field once, in an order unrelated to the field numbering, and
/// after that the compiler prevents any field from being reassigned. Callers read the keys directly
/// by field name, so a key is identified by its name, not by its place in the declarations or in
/// the constructor. One private bool sits among the key fields, and the constructor does not touch
/// it.
/// </summary>
internal sealed class DescriptorTable
{

  /// <summary>
  /// Public readonly, like every key field: code outside the constructor can read it but cannot
  /// replace it. It is declared first but assigned near the end of the constructor.
  /// </summary>
  public readonly CompositeKey Key000;

  public readonly CompositeKey Key001;

  public readonly CompositeKey Key002;

  public readonly CompositeKey Key003;

  public readonly CompositeKey Key004;

  public readonly CompositeKey Key005;

  public readonly CompositeKey Key006;

  public readonly CompositeKey Key007;

  public readonly CompositeKey Key008;

  public readonly CompositeKey Key009;

  public readonly CompositeKey Key010;

  public readonly CompositeKey Key011;

  public readonly CompositeKey Key012;

  public readonly CompositeKey Key013;

  public readonly CompositeKey Key014;

  public readonly CompositeKey Key015;

  public readonly CompositeKey Key016;

  public readonly CompositeKey Key017;

  public readonly CompositeKey Key018;

  public readonly CompositeKey Key019;

  public readonly CompositeKey Key020;

  public readonly CompositeKey Key021;

  public readonly CompositeKey Key022;

  public readonly CompositeKey Key023;

  public readonly CompositeKey Key024;

  public readonly CompositeKey Key025;

  public readonly CompositeKey Key026;

  public readonly CompositeKey Key027;

  public readonly CompositeKey Key028;

  public readonly CompositeKey Key029;

  public readonly CompositeKey Key030;

  public readonly CompositeKey Key031;

  public readonly CompositeKey Key032;

  public readonly CompositeKey Key033;

  public readonly CompositeKey Key034;

  public readonly CompositeKey Key035;

  public readonly CompositeKey Key036;

  public readonly CompositeKey Key037;

  public readonly CompositeKey Key038;

  public readonly CompositeKey Key039;

  public readonly CompositeKey Key040;

  public readonly CompositeKey Key041;

  public readonly CompositeKey Key042;

  public readonly CompositeKey Key043;

  public readonly CompositeKey Key044;

  public readonly CompositeKey Key045;

  public readonly CompositeKey Key046;

  public readonly CompositeKey Key047;

  public readonly CompositeKey Key048;

  public readonly CompositeKey Key049;

  public readonly CompositeKey Key050;

  public readonly CompositeKey Key051;

  public readonly CompositeKey Key052;

  public readonly CompositeKey Key053;

  public readonly CompositeKey Key054;

  public readonly CompositeKey Key055;

  public readonly CompositeKey Key056;

  public readonly CompositeKey Key057;

  public readonly CompositeKey Key058;

  public readonly CompositeKey Key059;

  public readonly CompositeKey Key060;

  public readonly CompositeKey Key061;

  public readonly CompositeKey Key062;

  public readonly CompositeKey Key063;

  public readonly CompositeKey Key064;

  public readonly CompositeKey Key065;

  public readonly CompositeKey Key066;

  public readonly CompositeKey Key067;

  public readonly CompositeKey Key068;

  public readonly CompositeKey Key069;

  public readonly CompositeKey Key070;

  public readonly CompositeKey Key071;

  public readonly CompositeKey Key072;

  public readonly CompositeKey Key073;

  public readonly CompositeKey Key074;

  public readonly CompositeKey Key075;

  public readonly CompositeKey Key076;

  public readonly CompositeKey Key077;

  public readonly CompositeKey Key078;

  public readonly CompositeKey Key079;

  public readonly CompositeKey Key080;

  public readonly CompositeKey Key081;

  public readonly CompositeKey Key082;

  public readonly CompositeKey Key083;

  public readonly CompositeKey Key084;

  public readonly CompositeKey Key085;

  public readonly CompositeKey Key086;

  public readonly CompositeKey Key087;

  public readonly CompositeKey Key088;

  public readonly CompositeKey Key089;

  public readonly CompositeKey Key090;

  public readonly CompositeKey Key091;

  public readonly CompositeKey Key092;

  public readonly CompositeKey Key093;

  public readonly CompositeKey Key094;

  public readonly CompositeKey Key095;

  public readonly CompositeKey Key096;

  public readonly CompositeKey Key097;

  public readonly CompositeKey Key098;

  public readonly CompositeKey Key099;

  public readonly CompositeKey Key100;

  public readonly CompositeKey Key101;

  public readonly CompositeKey Key102;

  public readonly CompositeKey Key103;

  public readonly CompositeKey Key104;

  public readonly CompositeKey Key105;

  public readonly CompositeKey Key106;

  public readonly CompositeKey Key107;

  public readonly CompositeKey Key108;

  public readonly CompositeKey Key109;

  public readonly CompositeKey Key110;

  public readonly CompositeKey Key111;

  public readonly CompositeKey Key112;

  public readonly CompositeKey Key113;

  public readonly CompositeKey Key114;

  public readonly CompositeKey Key115;

  public readonly CompositeKey Key116;

  public readonly CompositeKey Key117;

  public readonly CompositeKey Key118;

  public readonly CompositeKey Key119;

  public readonly CompositeKey Key120;

  public readonly CompositeKey Key121;

  public readonly CompositeKey Key122;

  public readonly CompositeKey Key123;

  public readonly CompositeKey Key124;

  public readonly CompositeKey Key125;

  public readonly CompositeKey Key126;

  public readonly CompositeKey Key127;

  public readonly CompositeKey Key128;

  public readonly CompositeKey Key129;

  public readonly CompositeKey Key130;

  public readonly CompositeKey Key131;

  public readonly CompositeKey Key132;

  public readonly CompositeKey Key133;

  public readonly CompositeKey Key134;

  public readonly CompositeKey Key135;

  public readonly CompositeKey Key136;

  public readonly CompositeKey Key137;

  public readonly CompositeKey Key138;

  public readonly CompositeKey Key139;

  public readonly CompositeKey Key140;

  public readonly CompositeKey Key141;

  /// <summary>
  /// A private bool declared among the public keys. The constructor does not assign it, so it keeps
  /// the default false unless other code sets it.
  /// </summary>
  private bool flag;

  public readonly CompositeKey Key143;

  public readonly CompositeKey Key144;

  public readonly CompositeKey Key145;

  public readonly CompositeKey Key146;

  public readonly CompositeKey Key147;

  public readonly CompositeKey Key148;

  public readonly CompositeKey Key149;

  public readonly CompositeKey Key150;

  public readonly CompositeKey Key151;

  public readonly CompositeKey Key152;

  public readonly CompositeKey Key153;

  public readonly CompositeKey Key154;

  public readonly CompositeKey Key155;

  public readonly CompositeKey Key156;

  public readonly CompositeKey Key157;

  public readonly CompositeKey Key158;

  public readonly CompositeKey Key159;

  public readonly CompositeKey Key160;

  public readonly CompositeKey Key161;

  public readonly CompositeKey Key162;

  public readonly CompositeKey Key163;

  public readonly CompositeKey Key164;

  public readonly CompositeKey Key165;

  public readonly CompositeKey Key166;

  public readonly CompositeKey Key167;

  public readonly CompositeKey Key168;

  public readonly CompositeKey Key169;

  public readonly CompositeKey Key170;

  public readonly CompositeKey Key171;

  public readonly CompositeKey Key172;

  public readonly CompositeKey Key173;

  public readonly CompositeKey Key174;

  public readonly CompositeKey Key175;

  public readonly CompositeKey Key176;

  public readonly CompositeKey Key177;

  public readonly CompositeKey Key178;

  public readonly CompositeKey Key179;

  public readonly CompositeKey Key180;

  public readonly CompositeKey Key181;

  public readonly CompositeKey Key182;

  public readonly CompositeKey Key183;

  public readonly CompositeKey Key184;

  public readonly CompositeKey Key185;

  public readonly CompositeKey Key186;

  public readonly CompositeKey Key187;

  public readonly CompositeKey Key188;

  public readonly CompositeKey Key189;

  public readonly CompositeKey Key190;

  public readonly CompositeKey Key191;

  public readonly CompositeKey Key192;

  public readonly CompositeKey Key193;

  public readonly CompositeKey Key194;

  public readonly CompositeKey Key195;

  public readonly CompositeKey Key196;

  public readonly CompositeKey Key197;

  public readonly CompositeKey Key198;

  public readonly CompositeKey Key199;

  public readonly CompositeKey Key200;

  public readonly CompositeKey Key201;

  public readonly CompositeKey Key202;

  public readonly CompositeKey Key203;

  public readonly CompositeKey Key204;

  public readonly CompositeKey Key205;

  public readonly CompositeKey Key206;

  public readonly CompositeKey Key207;

  public readonly CompositeKey Key208;

  public readonly CompositeKey Key209;

  public readonly CompositeKey Key210;

  public readonly CompositeKey Key211;

  public readonly CompositeKey Key212;

  public readonly CompositeKey Key213;

  public readonly CompositeKey Key214;

  /// <summary>
  /// Last key field declared; the constructor below assigns it and every field above it in its own
  /// order.
  /// </summary>
  public readonly CompositeKey Key215;

  /// <summary>
  /// Each statement builds one CompositeKey from a literal pair and stores it in its own field. No
  /// statement reads another field, so each field's value depends only on its own pair of
  /// arguments. To add a key, declare a public readonly CompositeKey field and add one assignment
  /// here. A readonly field that is never assigned silently keeps its default value, and the
  /// compiler only warns about it. Assigning a field twice also compiles, and the later statement
  /// wins.
  /// </summary>
  public DescriptorTable()
  {
    // First arguments span both negative and positive int values, as in this one. They are passed
    // as literals, and nothing in this constructor checks or changes them. Most calls pass 11 as
    // the second argument; the others use values from 0 to 12.
    Key003=new CompositeKey(-1790396165,11);
    // First key here with second argument 2, the most common value after 11. Keys with 2 are
    // scattered through the constructor rather than grouped.
    Key113=new CompositeKey(-153218931,2);
    // Second argument 1, another recurring value; other keys using it include Key156, Key194 and
    // Key215.
    Key155=new CompositeKey(-1195324612,1);
    Key063=new CompositeKey(-598551398,11);
    Key074=new CompositeKey(-1073314503,11);
    Key087=new CompositeKey(-733726523,11);
    Key089=new CompositeKey(-396879198,2);
    Key188=new CompositeKey(-1717390170,11);
    Key120=new CompositeKey(1411673066,11);
    // Second argument 3, shared only with Key143, Key010, Key178, Key040 and Key044.
    Key019=new CompositeKey(82825959,3);
    Key162=new CompositeKey(-906834010,11);
    Key014=new CompositeKey(517019136,11);
    Key002=new CompositeKey(255066195,11);
    Key181=new CompositeKey(1477069962,11);
    // Second argument 8, used by this key alone.
    Key160=new CompositeKey(-1351848752,8);
    Key079=new CompositeKey(1479577794,11);
    Key145=new CompositeKey(-1082153285,11);
    Key168=new CompositeKey(248347542,2);
    Key009=new CompositeKey(1646839608,2);
    Key203=new CompositeKey(-1541819796,11);
    Key001=new CompositeKey(223225317,11);
    Key090=new CompositeKey(1824403767,11);
    Key169=new CompositeKey(432548487,11);
    Key199=new CompositeKey(-866524029,11);
    Key064=new CompositeKey(-91580567,2);
    Key143=new CompositeKey(-1788519684,3);
    Key205=new CompositeKey(-1849075051,11);
    Key208=new CompositeKey(1978724094,11);
    Key075=new CompositeKey(158461075,11);
    Key102=new CompositeKey(-920887200,11);
    Key043=new CompositeKey(1418706221,11);
    Key076=new CompositeKey(-698349303,11);
    Key101=new CompositeKey(1870557550,2);
    Key018=new CompositeKey(1376085240,11);
    Key108=new CompositeKey(173635300,11);
    Key125=new CompositeKey(-1244992314,11);
    Key060=new CompositeKey(2070950103,11);
    // Second argument 12, the largest in the table. Key034, Key172, Key138, Key177 and Key038 also
    // take 12.
    Key157=new CompositeKey(-532514213,12);
    Key010=new CompositeKey(475772583,3);
    Key156=new CompositeKey(774161124,1);
    Key159=new CompositeKey(-467873259,11);
    Key167=new CompositeKey(1829508198,2);
    Key041=new CompositeKey(-1532104530,11);
    Key007=new CompositeKey(-1253420657,11);
    Key140=new CompositeKey(-819816700,11);
    Key029=new CompositeKey(-318075239,11);
    Key095=new CompositeKey(1897494630,2);
    Key004=new CompositeKey(872770384,11);
    Key214=new CompositeKey(-34366375,11);
    Key151=new CompositeKey(-1801468249,11);
    // Second argument 9, used by this key alone.
    Key207=new CompositeKey(1838400534,9);
    Key150=new CompositeKey(-955266324,11);
    Key050=new CompositeKey(-487646214,11);
    Key178=new CompositeKey(-326763707,3);
    Key209=new CompositeKey(-1894237723,11);
    // Second argument 6, shared only with Key193.
    Key164=new CompositeKey(-2138079692,6);
    Key139=new CompositeKey(-1677300791,11);
    Key147=new CompositeKey(-34654457,11);
    Key153=new CompositeKey(1967943325,11);
    Key103=new CompositeKey(614695284,11);
    Key092=new CompositeKey(2112553227,11);
    Key135=new CompositeKey(-1118140923,11);
    Key194=new CompositeKey(-1935030365,1);
    Key020=new CompositeKey(-1893559419,11);
    Key126=new CompositeKey(-593573600,11);
    Key078=new CompositeKey(-944554995,11);
    Key071=new CompositeKey(-833074190,2);
    Key166=new CompositeKey(-1310113778,11);
    Key118=new CompositeKey(1308451360,11);
    Key110=new CompositeKey(-1797162150,11);
    Key006=new CompositeKey(-941076747,11);
    Key111=new CompositeKey(538823393,11);
    Key189=new CompositeKey(-278542872,11);
    Key027=new CompositeKey(368793526,2);
    // Second argument 0, the smallest in the table, shared only with Key144.
    Key031=new CompositeKey(209263480,0);
    Key174=new CompositeKey(2003917412,2);
    Key048=new CompositeKey(1751203574,11);
    Key132=new CompositeKey(1625569465,1);
    Key030=new CompositeKey(-594593078,11);
    Key040=new CompositeKey(985503231,3);
    Key096=new CompositeKey(1060398801,11);
    Key034=new CompositeKey(2001342005,12);
    Key072=new CompositeKey(-1321190618,11);
    Key049=new CompositeKey(-549969915,11);
    Key202=new CompositeKey(1251454858,11);
    Key069=new CompositeKey(-89677565,11);
    Key196=new CompositeKey(-1429782449,11);
    Key148=new CompositeKey(-371212309,11);
    Key047=new CompositeKey(1986221360,1);
    Key171=new CompositeKey(-137551563,11);
    Key005=new CompositeKey(291371328,11);
    Key044=new CompositeKey(848460003,3);
    Key015=new CompositeKey(-360225283,11);
    Key022=new CompositeKey(974028395,11);
    Key073=new CompositeKey(-758139635,11);
    Key061=new CompositeKey(1040647938,11);
    Key077=new CompositeKey(740060476,2);
    // The highest-numbered key is assigned midway through the constructor, with second argument 1.
    Key215=new CompositeKey(-647260588,1);
    Key057=new CompositeKey(536157023,11);
    Key107=new CompositeKey(-1346264918,11);
    Key175=new CompositeKey(-2016431693,11);
    Key068=new CompositeKey(746217963,1);
    Key179=new CompositeKey(1343082424,11);
    Key023=new CompositeKey(446961779,11);
    Key121=new CompositeKey(-419339407,11);
    Key187=new CompositeKey(1659582123,11);
    Key165=new CompositeKey(1626356997,11);
    Key129=new CompositeKey(995068909,11);
    Key037=new CompositeKey(1042077369,11);
    Key056=new CompositeKey(1673758803,11);
    // Second argument 10, used by this key alone.
    Key211=new CompositeKey(295339886,10);
    Key192=new CompositeKey(1213662531,2);
    Key136=new CompositeKey(1453815319,11);
    Key066=new CompositeKey(-2068310415,11);
    Key185=new CompositeKey(833647294,1);
    Key080=new CompositeKey(-1753172432,11);
    Key094=new CompositeKey(-1630798651,11);
    Key137=new CompositeKey(1489905046,2);
    Key180=new CompositeKey(414088555,11);
    Key133=new CompositeKey(1152039779,11);
    Key059=new CompositeKey(-1863375792,11);
    Key052=new CompositeKey(-1772005722,2);
    Key190=new CompositeKey(469737904,11);
    Key106=new CompositeKey(-1793251118,1);
    Key082=new CompositeKey(-1079108957,11);
    Key105=new CompositeKey(159113479,11);
    Key054=new CompositeKey(1708160897,11);
    Key172=new CompositeKey(132715146,12);
    Key138=new CompositeKey(1412202868,12);
    Key021=new CompositeKey(350206270,11);
    Key123=new CompositeKey(-888559561,11);
    Key197=new CompositeKey(800143306,11);
    Key093=new CompositeKey(-1262504622,11);
    Key146=new CompositeKey(-1681795889,11);
    Key115=new CompositeKey(46733255,11);
    Key035=new CompositeKey(262272596,2);
    Key033=new CompositeKey(-1843975678,11);
    Key134=new CompositeKey(801614870,1);
    Key081=new CompositeKey(1652302668,11);
    Key024=new CompositeKey(851598344,11);
    Key117=new CompositeKey(-946903518,11);
    Key213=new CompositeKey(1954487281,2);
    Key158=new CompositeKey(1910021284,2);
    Key025=new CompositeKey(-1870712593,11);
    Key141=new CompositeKey(179147238,2);
    Key051=new CompositeKey(-907389837,11);
    Key028=new CompositeKey(-1548535008,11);
    Key177=new CompositeKey(1105498483,12);
    Key055=new CompositeKey(1435017335,11);
    Key100=new CompositeKey(1287849922,11);
    Key042=new CompositeKey(-612642398,11);
    Key099=new CompositeKey(1318379264,1);
    Key067=new CompositeKey(1465337773,11);
    Key088=new CompositeKey(-1625427453,11);
    Key012=new CompositeKey(-1453983536,1);
    Key084=new CompositeKey(-370623332,11);
    Key122=new CompositeKey(-1423804390,11);
    Key163=new CompositeKey(1368337445,11);
    Key114=new CompositeKey(918194034,11);
    Key017=new CompositeKey(-975891421,11);
    Key070=new CompositeKey(-1335001363,2);
    Key097=new CompositeKey(1021572133,2);
    Key032=new CompositeKey(1956385167,11);
    Key173=new CompositeKey(-422559984,2);
    Key200=new CompositeKey(-969934712,11);
    // Second argument 0, matching Key031 only.
    Key144=new CompositeKey(817085401,0);
    // Second argument 4, used by this key alone. No key in the table uses 5 or 7.
    Key131=new CompositeKey(2109346702,4);
    Key058=new CompositeKey(-129228176,2);
    Key038=new CompositeKey(2081651105,12);
    Key026=new CompositeKey(-941742550,11);
    Key186=new CompositeKey(-3719445,11);
    Key036=new CompositeKey(-738230158,1);
    Key098=new CompositeKey(698827852,2);
    Key184=new CompositeKey(-1072901658,11);
    Key176=new CompositeKey(237487340,2);
    Key149=new CompositeKey(-99918607,11);
    Key198=new CompositeKey(845174359,11);
    Key016=new CompositeKey(-1252681604,11);
    Key191=new CompositeKey(-1524928146,2);
    Key124=new CompositeKey(-2098337608,11);
    // Key000 is declared first but assigned here, near the end, which shows that construction
    // order does not follow field numbering.
    Key000=new CompositeKey(1340864597,11);
    // Second argument 6, matching Key164 only.
    Key193=new CompositeKey(-915781447,6);
    Key091=new CompositeKey(715236914,11);
    Key201=new CompositeKey(-1831532833,11);
    Key116=new CompositeKey(-594148072,2);
    Key062=new CompositeKey(-1622958969,2);
    Key008=new CompositeKey(1622904460,2);
    Key085=new CompositeKey(2111374778,11);
    Key039=new CompositeKey(-730663048,11);
    Key195=new CompositeKey(-456766023,11);
    Key152=new CompositeKey(-394266467,11);
    Key046=new CompositeKey(271805541,2);
    Key212=new CompositeKey(880172444,11);
    Key127=new CompositeKey(-1940389121,11);
    Key045=new CompositeKey(1514557675,11);
    Key053=new CompositeKey(1462972869,11);
    Key183=new CompositeKey(-621640685,11);
    Key119=new CompositeKey(1169486184,11);
    Key086=new CompositeKey(1572284559,2);
    Key161=new CompositeKey(1790906376,11);
    Key083=new CompositeKey(1456341445,11);
    Key128=new CompositeKey(-1356955638,11);
    Key011=new CompositeKey(1686911321,11);
    Key065=new CompositeKey(-1982853469,11);
    Key210=new CompositeKey(413979132,11);
    Key013=new CompositeKey(-1360759136,11);
    Key109=new CompositeKey(-1759054033,11);
    Key206=new CompositeKey(-29796917,11);
    Key112=new CompositeKey(576909654,11);
    Key170=new CompositeKey(764588734,1);
    Key154=new CompositeKey(785404741,2);
    Key182=new CompositeKey(1367418550,11);
    Key130=new CompositeKey(614572094,11);
    Key104=new CompositeKey(-1873263514,11);
    // Last assignment. When the constructor returns, every key field holds its CompositeKey and
    // none of them can be reassigned.
    Key204=new CompositeKey(256113245,11);
  }
}
