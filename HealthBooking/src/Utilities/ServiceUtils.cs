/*
 * Holds a fixed in-memory table of named places, each paired with three whole numbers, and answers
 * which entry lies closest to a given point. The static constructor fills the table once, before
 * the first use of any static member, and publishes it through the public dataList field.
 * GetDataFromLocation then walks that field from start to end, asks DistanceUtils.Distance for the
 * gap between the caller's coordinates and each entry's coordinates, and keeps the entry with the
 * smallest result. The lookup reads the shared list on every call, so any entry a caller adds,
 * removes or replaces changes the answers of later lookups.
 */
using System.Collections.Generic;

using HealthBooking.BL.Models.Appointements;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Utilities
{
    /// <summary>
    /// Has only static members: one shared list plus a constructor that fills it and one lookup
    /// that reads it, so callers never need an instance.
    /// </summary>
    public class ServiceUtils
    {
        /// <summary>
        /// The lookup table that GetDataFromLocation scans. It is public, static and not read-only,
        /// so any code can reassign it or change its contents. The lookup sees those changes on its
        /// next call because it reads this field afresh each time. Setting it to null or to an
        /// empty list breaks or empties the lookup.
        /// </summary>
        public static List<ServiceData> dataList;

        /// <summary>
        /// Runs once per application domain, before dataList or GetDataFromLocation is first
        /// touched. That ordering is why the lookup can rely on the table already being filled
        /// without any explicit initialisation call.
        /// </summary>
        static ServiceUtils()
        {
            // The entries go into a local list first and reach the shared field only in one
            // assignment at the end. The field therefore never holds a partly filled list.
            var tmpList = new List<ServiceData>();
            // Each entry is a ServiceData built from a Location and three integers. The Location
            // gets a place name, an empty second argument and two coordinates. GetDataFromLocation
            // later reads those coordinates back through Location.Latitude and Location.Longitude.
            // The integers are stored as given and are not interpreted here.
            tmpList.Add(new ServiceData(new Location("Amadora", "", 38.7594864, -9.2665751), 30, 150, 100));
            tmpList.Add(new ServiceData(new Location("Lisboa", "", 38.7436214, -9.1952226), 30, 150, 100));
            tmpList.Add(new ServiceData(new Location("Odivelas", "", 38.7912999, -9.1905842), 60, 180, 100));
            tmpList.Add(new ServiceData(new Location("Oeiras", "", 38.7125378, -9.3054632), 60, 180, 100));
            tmpList.Add(new ServiceData(new Location("Cascais", "", 38.722434, -9.4323331), 90, 210, 100));
            tmpList.Add(new ServiceData(new Location("Loures", "", 38.844138, -9.2306694), 90, 210, 100));
            tmpList.Add(new ServiceData(new Location("Sintra", "", 38.835486, -9.4306791), 90, 210, 100));
            tmpList.Add(new ServiceData(new Location("Carregado", "", 39.0218468, -8.9820545), 120, 210, 100));
            tmpList.Add(new ServiceData(new Location("Mafra", "", 38.9643174, -9.3632714), 120, 210, 100));
            tmpList.Add(new ServiceData(new Location("Vila Franca de Xira", "", 38.9123291, -9.1200703), 120, 210, 100));
            // Entries differ only in their argument values. The table does no validation, so any
            // combination of integers is accepted, including the 150 used in the last position
            // here.
            tmpList.Add(new ServiceData(new Location("Alcacer do Sal", "", 38.3656509, -8.6189274), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Almada", "", 38.6648352, -9.1751991), 30, 150, 100));
            tmpList.Add(new ServiceData(new Location("Seixal", "", 38.6424119, -9.0973555), 60, 150, 100));
            tmpList.Add(new ServiceData(new Location("Grandola", "", 38.1758944, -8.6927484), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Barreiro", "", 38.6594523, -9.0931468), 90, 150, 100));
            tmpList.Add(new ServiceData(new Location("Moita", "", 38.6490356, -9.0327746), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Alcochete", "", 38.7487356, -8.9906925), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Montijo", "", 38.7450013, -8.9104894), 120, 210, 100));
            tmpList.Add(new ServiceData(new Location("Palmela", "", 38.5756038, -8.9196319), 120, 210, 150));
            // Several entries pass 0 for all three integers. The nearest-point search compares
            // only distances and never these integers, so an all-zero entry is returned like any
            // other whenever it is the closest. For example, a point right next to this entry's
            // coordinates yields this entry and its three zeros.
            tmpList.Add(new ServiceData(new Location("Santiago do Cacem", "", 37.9380587, -8.6994582), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Sesimbra", "", 38.4961758, -9.1903269), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Setubal", "", 38.5173098, -8.9649674), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Sines", "", 37.9575108, -8.8558294), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Alcobaca", "", 39.5337389, -8.9903582), 90, 210, 150));
            tmpList.Add(new ServiceData(new Location("Alvaiazere", "", 39.8160263, -8.4625473), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ansiao", "", 39.9183333, -8.4575983), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Batalha", "", 39.6574549, -8.8674716), 90, 210, 150));
            tmpList.Add(new ServiceData(new Location("Bombarral", "", 39.2748634, -9.2319383), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Caldas da Rainha", "", 39.4393224, -9.2065241), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Castanheira de Pera", "", 40.0178203, -8.2620834), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Figueiro dos Vinhos", "", 39.9301914, -8.426945), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Leiria", "", 39.7540562, -8.8409781), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Marinha Grande", "", 39.7684623, -9.0241801), 90, 210, 150));
            tmpList.Add(new ServiceData(new Location("Nazare", "", 39.612268, -9.063488), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Obidos", "", 39.3684407, -9.2007884), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Pedrogao Grande", "", 39.943337, -8.2547622), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Peniche", "", 39.3845604, -9.4723488), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Pombal", "", 39.8955749, -8.6926596), 120, 180, 150));
            tmpList.Add(new ServiceData(new Location("Porto de Mos", "", 39.6050805, -8.8620231), 120, 180, 150));
            tmpList.Add(new ServiceData(new Location("Abrantes", "", 39.4398196, -8.2875951), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Alcanena", "", 39.4805866, -8.7604693), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Almeirim", "", 39.1904837, -8.6641604), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Alpiarca", "", 39.2387952, -8.6333987), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Benavente", "", 38.8816379, -8.9507132), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Cartaxo", "", 39.1349958, -8.8680264), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Chamusca", "", 39.2673771, -8.5166488), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Constancia", "", 39.482645, -8.3446357), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Coruche", "", 38.9370975, -8.5710732), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Entroncamento", "", 39.4659736, -8.4951545), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ferreira do Zezere", "", 39.6929301, -8.302317), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Golega", "", 39.4118284, -8.5134448), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Maçao", "", 39.6085351, -8.098732), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ourem", "", 39.6277545, -8.6455805), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Rio Maior", "", 39.334899, -9.0060232), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Salvaterra de Magos", "", 39.0330861, -8.8051049), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Santarem", "", 39.325794, -8.861368), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Sardoal", "", 39.5619479, -8.2081149), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Tomar", "", 39.5977443, -8.4326206), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Torres Novas", "", 39.5145381, -8.7021378), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Nova da Barquinha", "", 39.4840204, -8.4324406), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Arganil", "", 40.2202005, -8.0649139), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Cantanhede", "", 40.3456764, -8.653161), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Coimbra", "", 40.2287388, -8.486314), 90, 210, 150));
            tmpList.Add(new ServiceData(new Location("Condeixa-a-Nova", "", 40.1180596, -8.5077883), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Figueira da Foz", "", 40.1557981, -8.8718542), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Góis", "", 40.086463, -8.204613), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Lousã", "", 40.1146993, -8.2725432), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Mira", "", 40.4168662, -8.7712919), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Miranda do Corvo", "", 40.0883756, -8.33089), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Montemor-o-Velho", "", 40.1868929, -8.6991355), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Oliveira do Hospital", "", 40.3542819, -7.8718458), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Pampilhosa da Serra", "", 40.0503657, -8.0174915), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Penacova", "", 40.28258, -8.3072059), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Penela", "", 40.0044666, -8.4423922), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Soure", "", 40.0517963, -8.6787804), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Tábua", "", 40.3622687, -8.040573), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Nova de Poiares", "", 40.2149698, -8.314605), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Amarante", "", 41.2693099, -8.0975481), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Baião", "", 41.16926, -8.0655722), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Felgueiras", "", 41.3528716, -8.2649058), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Gondomar", "", 41.1023278, -8.5479737), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Lousada", "", 41.2760592, -8.3227974), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Maia", "", 41.2272563, -8.6352187), 60, 150, 150));
            tmpList.Add(new ServiceData(new Location("Marco de Canaveses", "", 41.1796201, -8.1729746), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Matosinhos", "", 41.1836134, -8.6938548), 30, 150, 150));
            tmpList.Add(new ServiceData(new Location("Paços de Ferreira", "", 41.2898372, -8.4199001), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Paredes", "", 41.1640108, -8.4551234), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Penafiel", "", 41.1440351, -8.3508034), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Porto", "", 41.1621376, -8.656973), 30, 150, 100));
            tmpList.Add(new ServiceData(new Location("Póvoa de Varzim", "", 41.4211484, -8.7248741), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Santo Tirso", "", 41.3425472, -8.4974455), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Trofa", "", 41.3030731, -8.6053512), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Valongo", "", 41.2048733, -8.5754008), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Vila do Conde", "", 41.3552783, -8.7617211), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("Vila Nova de Gaia", "", 41.1075849, -8.6469514), 60, 150, 150));
            tmpList.Add(new ServiceData(new Location("Águeda", "", 40.5832343, -8.4542054), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Albergaria-a-Velha", "", 40.6881284, -8.5378193), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Anadia", "", 40.4539219, -8.515697), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Arouca", "", 40.9330893, -8.2565515), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Aveiro", "", 40.6393791, -8.6621375), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Castelo de Paiva", "", 41.0445446, -8.2855448), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Espinho", "", 40.995267, -8.6583904), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Estarreja", "", 40.7559787, -8.6051944), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ílhavo", "", 40.6018863, -8.6847362), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Mealhada", "", 40.3475735, -8.5118951), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Murtosa", "", 40.7608391, -8.734316), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Oliveira de Azeméis", "", 40.8428762, -8.4877987), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Oliveira do Bairro", "", 40.5147204, -8.5800157), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ovar", "", 40.8454137, -8.6846777), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Santa Maria da Feira", "", 40.9317489, -8.5656971), 90, 180, 150));
            tmpList.Add(new ServiceData(new Location("São João da Madeira", "", 40.897718, -8.5103379), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Sever do Vouga", "", 40.7327069, -8.3948049), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vagos", "", 40.5527719, -8.7164523), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vale de Cambra", "", 40.8407452, -8.4274698), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Amares", "", 41.6517039, -8.3729253), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Barcelos", "", 41.5341282, -8.760301), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Braga", "", 41.5472695, -8.4464406), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Cabeceiras de Basto", "", 41.5102534, -7.9950869), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Celorico de Basto", "", 41.3858207, -8.0081222), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Esposende", "", 41.5332344, -8.7879297), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Fafe", "", 41.4693671, -8.2216131), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Guimarães", "", 41.460349, -8.3771059), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Póvoa de Lanhoso", "", 41.5752381, -8.2863507), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Terras de Bouro", "", 41.7174419, -8.3150102), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vieira do Minho", "", 41.6235495, -8.1905895), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Nova de Famalicão", "", 41.4112631, -8.5294303), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Verde", "", 41.6697264, -8.4968154), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vizela", "", 41.3734192, -8.322134), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Albufeira", "", 37.1121339, -8.253007), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Alcoutim", "", 37.4714271, -7.478528), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Aljezur", "", 37.296126, -8.9362676), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Castro Marim", "", 37.2169793, -7.455177), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Faro", "", 37.0178, -7.9399309), 30, 210, 150));
            tmpList.Add(new ServiceData(new Location("Lagoa", "", 37.1326002, -8.4859073), 150, 210, 150));
            tmpList.Add(new ServiceData(new Location("Lagos", "", 37.1152749, -8.7180229), 150, 210, 150));
            tmpList.Add(new ServiceData(new Location("Loulé", "", 37.1556144, -8.0985629), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Monchique", "", 37.3109537, -8.6575708), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Olhão", "", 37.0353556, -7.8727999), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Portimão", "", 37.1801418, -8.6053188), 150, 210, 150));
            tmpList.Add(new ServiceData(new Location("São Brás de Alportel", "", 37.1530274, -7.8930634), 60, 210, 150));
            tmpList.Add(new ServiceData(new Location("Silves", "", 37.2240963, -8.5118562), 150, 210, 150));
            tmpList.Add(new ServiceData(new Location("Tavira", "", 37.1294045, -7.6700562), 120, 210, 150));
            tmpList.Add(new ServiceData(new Location("Vila do Bispo", "", 37.0821402, -8.9186104), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Real de Santo António", "", 37.1881938, -7.4364369), 120, 210, 150));
            // These entries continue the same pattern. Their position in the list matters only
            // when two entries are exactly equally close to a query point; then the one added
            // earlier wins, because the search replaces its candidate only on a strictly smaller
            // distance.
            tmpList.Add(new ServiceData(new Location("Calheta", "", 32.7356647, -17.1891764), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Câmara de Lobos", "", 32.6601177, -17.0062457), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Funchal", "", 32.6600404, -16.9421801), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Machico", "", 32.7287655, -16.8089019), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ponta do Sol", "", 32.6895283, -17.0986065), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Porto Moniz", "", 32.8666539, -17.1725546), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Porto Santo", "", 33.0601645, -16.3350208), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ribeira Brava", "", 32.6775585, -17.0614225), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Santa Cruz", "", 32.70294, -16.8028033), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Santana", "", 32.8035571, -16.8964856), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("São Vicente", "", 32.7937899, -17.0469557), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Ponta Delgada", "", 37.7448542, -25.6960593), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Beja", "", 38.0223503, -7.9236463), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Evora", "", 38.569815, -7.9460285), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Portalegre", "", 39.2889395, -7.4505053), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Guarda", "", 40.5407011, -7.3901111), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Viseu", "", 40.6698914, -7.9655773), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Vila Real", "", 41.3018331, -7.7971443), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Viana do Castelo", "", 41.8800053, -8.7620905), 0, 0, 0));
            tmpList.Add(new ServiceData(new Location("Braganca", "", 41.8115459, -6.7660413), 0, 0, 0));
            // Publishing the finished list here is the last step of the constructor. From this
            // point on, GetDataFromLocation works against every entry added above, in the order
            // they were added.
            dataList = tmpList;
        }

        /// <summary>
        /// Performs a linear nearest-neighbour search: one pass over dataList and one
        /// DistanceUtils.Distance call per entry. The work grows with the table size, and nothing
        /// is cached between calls. The result depends only on the distance values. The entry's
        /// integers, name and empty second Location argument play no part in the choice.
        /// </summary>
        public static ServiceData GetDataFromLocation(Location userLocation)
        {
            // This freshly constructed ServiceData is the fallback result. It is returned
            // unchanged when dataList is empty, or when no entry's distance falls below the
            // starting threshold. Callers cannot tell that case from a real match by the return
            // type alone.
            var nearest = new ServiceData();
            // The starting threshold works as an "infinitely far" marker. Any entry whose distance
            // is below it can become the first candidate. Traced: with Amadora first in the list
            // and a returned distance of, say, 12.0, the check 12.0 < 100000000.0 passes, and
            // Amadora becomes the candidate with minDist 12.0. Later entries must then beat 12.0
            // to replace it.
            var minDist = 100000000.0;
            // The loop index runs from the first entry to the last, so list order decides the
            // outcome of exact ties. Count is read on every iteration, which means the list must
            // not change while the loop runs.
            for (var i = 0; i < dataList.Count; i++)
            {
                // The query point's coordinates are passed first and the entry's coordinates
                // second. The units and formula of the result come from DistanceUtils.Distance.
                // This method only needs smaller values to mean closer points.
                var distance = DistanceUtils.Distance(userLocation.Latitude, userLocation.Longitude, dataList[i].Location.Latitude, dataList[i].Location.Longitude);
                // The strict less-than keeps the earliest entry when two distances are exactly
                // equal, for example two entries with identical coordinates. A NaN distance
                // compares false against any number, so such an entry can never become the
                // candidate.
                if (distance < minDist)
                {
                    minDist = distance;
                    // Taking the list element itself, rather than building a new ServiceData,
                    // means the caller receives the same object the table holds. Changes made
                    // through the returned value are therefore visible to later lookups if
                    // ServiceData is a reference type.
                    nearest = dataList[i];
                }
            }
            // The result is either the closest table entry or the fallback from before the loop.
            // No distance is returned alongside it, so callers cannot tell how far the match
            // actually is. A query point far from every listed place still gets the least-distant
            // entry.
            return nearest;
        }
    }
}
