/*
 * Declares SaidaDto's private backing fields, one wrapper object per setting, typed as TextoDto,
 * SelecaoDto, BoleanoDto, InteiroDto, DecimalDto, ComboBoxDto, ListaDto, SenhaDto, DataHoraDto or
 * one other wrapper type. Every field is initialized where it is declared, so a new SaidaDto holds
 * an object in each of these 244 slots before any constructor body runs. Of those, 231 start as
 * the matching ...DtoNull placeholder and 13 start as an ordinary instance of the declared type.
 * Each initializer calls new on its own, so no two fields share an object.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// C# runs field initializers in declaration order before the constructor body, so this
        /// placeholder is present even if no constructor assigns the field; assigning another
        /// object later replaces the reference and leaves the old placeholder untouched.
        /// </summary>
        private TextoDto gtm = new TextoDtoNull();
        private TextoDto gtn = new TextoDtoNull();
        /// <summary>
        /// SelecaoDtoNull must be assignable to SelecaoDto for this line to compile, and SelecaoDto
        /// lists it as a known type, so a data-contract serializer can write and read this
        /// placeholder through a member declared as SelecaoDto.
        /// </summary>
        private SelecaoDto gto = new SelecaoDtoNull();
        private SelecaoDto gtp = new SelecaoDtoNull();
        private SelecaoDto gtq = new SelecaoDtoNull();
        private SelecaoDto gtr = new SelecaoDtoNull();
        /// <summary>
        /// Each SelecaoDtoNull here is a separate object, so setting Referencia on the one held by
        /// gts changes only gts, not gtr or gtt.
        /// </summary>
        private SelecaoDto gts = new SelecaoDtoNull();
        private SelecaoDto gtt = new SelecaoDtoNull();
        private SelecaoDto gtu = new SelecaoDtoNull();
        /// <summary>
        /// BoleanoDto fields follow the same scheme: the runtime type, BoleanoDtoNull or plain
        /// BoleanoDto, is what separates an untouched placeholder from an ordinary value object
        /// held by the same field.
        /// </summary>
        private BoleanoDto gtv = new BoleanoDtoNull();
        private BoleanoDto gtw = new BoleanoDtoNull();
        private BoleanoDto gtx = new BoleanoDtoNull();
        private BoleanoDto gty = new BoleanoDtoNull();
        private BoleanoDto gtz = new BoleanoDtoNull();
        private BoleanoDto gua = new BoleanoDtoNull();
        private BoleanoDto gub = new BoleanoDtoNull();
        private BoleanoDto guc = new BoleanoDtoNull();
        private BoleanoDto gud = new BoleanoDtoNull();
        private BoleanoDto gue = new BoleanoDtoNull();
        private BoleanoDto guf = new BoleanoDtoNull();
        private BoleanoDto gug = new BoleanoDtoNull();
        private BoleanoDto guh = new BoleanoDtoNull();
        private BoleanoDto gui = new BoleanoDtoNull();
        private SelecaoDto guj = new SelecaoDtoNull();
        private SelecaoDto guk = new SelecaoDtoNull();
        private SelecaoDto gul = new SelecaoDtoNull();
        private SelecaoDto gum = new SelecaoDtoNull();
        private SelecaoDto gun = new SelecaoDtoNull();
        private SelecaoDto guo = new SelecaoDtoNull();
        private SelecaoDto gup = new SelecaoDtoNull();
        private SelecaoDto guq = new SelecaoDtoNull();
        private SelecaoDto gur = new SelecaoDtoNull();
        private SelecaoDto gus = new SelecaoDtoNull();
        private SelecaoDto gut = new SelecaoDtoNull();
        private SelecaoDto guu = new SelecaoDtoNull();
        private BoleanoDto guv = new BoleanoDtoNull();
        private BoleanoDto guw = new BoleanoDtoNull();
        private BoleanoDto gux = new BoleanoDtoNull();
        private BoleanoDto guy = new BoleanoDtoNull();
        private BoleanoDto guz = new BoleanoDtoNull();
        private BoleanoDto gva = new BoleanoDtoNull();
        private BoleanoDto gvb = new BoleanoDtoNull();
        private BoleanoDto gvc = new BoleanoDtoNull();
        /// <summary>
        /// DecimalDto fields also start as their own Null subtype; gvf, gyk, gyy, gzn, ham, hci and
        /// hcl repeat this default further down.
        /// </summary>
        private DecimalDto gvd = new DecimalDtoNull();
        private BoleanoDto gve = new BoleanoDtoNull();
        private DecimalDto gvf = new DecimalDtoNull();
        private BoleanoDto gvg = new BoleanoDtoNull();
        /// <summary>
        /// InteiroDto fields mostly start as InteiroDtoNull, but the InteiroDto initializers vary,
        /// so check each line before assuming a field's starting runtime type.
        /// </summary>
        private InteiroDto gvh = new InteiroDtoNull();
        private BoleanoDto gvi = new BoleanoDtoNull();
        private BoleanoDto gvj = new BoleanoDtoNull();
        private BoleanoDto gvk = new BoleanoDtoNull();
        private BoleanoDto gvl = new BoleanoDtoNull();
        private BoleanoDto gvm = new BoleanoDtoNull();
        private InteiroDto gvn = new InteiroDtoNull();
        private InteiroDto gvo = new InteiroDtoNull();
        private InteiroDto gvp = new InteiroDtoNull();
        /// <summary>
        /// ComboBoxDto fields start as ComboBoxDtoNull, which must be assignable to ComboBoxDto for
        /// the declaration to compile.
        /// </summary>
        private ComboBoxDto gvq = new ComboBoxDtoNull();
        private ComboBoxDto gvr = new ComboBoxDtoNull();
        private ComboBoxDto gvs = new ComboBoxDtoNull();
        private BoleanoDto gvt = new BoleanoDtoNull();
        private BoleanoDto gvu = new BoleanoDtoNull();
        private BoleanoDto gvv = new BoleanoDtoNull();
        private TextoDto gvw = new TextoDtoNull();
        private BoleanoDto gvx = new BoleanoDtoNull();
        private BoleanoDto gvy = new BoleanoDtoNull();
        private BoleanoDto gvz = new BoleanoDtoNull();
        private BoleanoDto gwa = new BoleanoDtoNull();
        private SelecaoDto gwb = new SelecaoDtoNull();
        private SelecaoDto gwc = new SelecaoDtoNull();
        private TextoDto gwd = new TextoDtoNull();
        private TextoDto gwe = new TextoDtoNull();
        private TextoDto gwf = new TextoDtoNull();
        private TextoDto gwg = new TextoDtoNull();
        private InteiroDto gwh = new InteiroDtoNull();
        private InteiroDto gwi = new InteiroDtoNull();
        private InteiroDto gwj = new InteiroDtoNull();
        private InteiroDto gwk = new InteiroDtoNull();
        private BoleanoDto gwl = new BoleanoDtoNull();
        /// <summary>
        /// gwm breaks the pattern and starts as a plain BoleanoDto, so a check of the form "is
        /// BoleanoDtoNull" is false for it on a brand-new SaidaDto; switching the initializer
        /// between the two types changes what such checks see before any assignment.
        /// </summary>
        private BoleanoDto gwm = new BoleanoDto();
        /// <summary>
        /// gwn and gwo start as plain InteiroDto objects, not placeholders; with gwm they make
        /// three adjacent fields that skip the Null default.
        /// </summary>
        private InteiroDto gwn = new InteiroDto();
        private InteiroDto gwo = new InteiroDto();
        private SelecaoDto gwp = new SelecaoDtoNull();
        private SelecaoDto gwq = new SelecaoDtoNull();
        private BoleanoDto gwr = new BoleanoDtoNull();
        /// <summary>
        /// gws is the second BoleanoDto here that starts as an ordinary instance; its neighbours
        /// gwr and gwt still start as placeholders.
        /// </summary>
        private BoleanoDto gws = new BoleanoDto();
        private SelecaoDto gwt = new SelecaoDtoNull();
        private SelecaoDto gwu = new SelecaoDtoNull();
        private BoleanoDto gwv = new BoleanoDtoNull();
        private BoleanoDto gww = new BoleanoDtoNull();
        private BoleanoDto gwx = new BoleanoDtoNull();
        private BoleanoDto gwy = new BoleanoDtoNull();
        private SelecaoDto gwz = new SelecaoDtoNull();
        private SelecaoDto gxa = new SelecaoDtoNull();
        private SelecaoDto gxb = new SelecaoDtoNull();
        private BoleanoDto gxc = new BoleanoDtoNull();
        private BoleanoDto gxd = new BoleanoDtoNull();
        private TextoDto gxe = new TextoDtoNull();
        private TextoDto gxf = new TextoDtoNull();
        private TextoDto gxg = new TextoDtoNull();
        private TextoDto gxh = new TextoDtoNull();
        private TextoDto gxi = new TextoDtoNull();
        private BoleanoDto gxj = new BoleanoDtoNull();
        private SelecaoDto gxk = new SelecaoDtoNull();
        private TextoDto gxl = new TextoDtoNull();
        private SelecaoDto gxm = new SelecaoDtoNull();
        private TextoDto gxn = new TextoDtoNull();
        private TextoDto gxo = new TextoDtoNull();
        private ComboBoxDto gxp = new ComboBoxDtoNull();
        private TextoDto gxq = new TextoDtoNull();
        private TextoDto gxr = new TextoDtoNull();
        private TextoDto gxs = new TextoDtoNull();
        private TextoDto gxt = new TextoDtoNull();
        private SelecaoDto gxu = new SelecaoDtoNull();
        private InteiroDto gxv = new InteiroDtoNull();
        private InteiroDto gxw = new InteiroDtoNull();
        private BoleanoDto gxx = new BoleanoDtoNull();
        private BoleanoDto gxy = new BoleanoDtoNull();
        private BoleanoDto gxz = new BoleanoDtoNull();
        private BoleanoDto gya = new BoleanoDtoNull();
        private BoleanoDto gyb = new BoleanoDtoNull();
        private BoleanoDto gyc = new BoleanoDtoNull();
        private BoleanoDto gyd = new BoleanoDtoNull();
        private BoleanoDto gye = new BoleanoDtoNull();
        private SelecaoDto gyf = new SelecaoDtoNull();
        private TextoDto gyg = new TextoDtoNull();
        /// <summary>
        /// gyh and gyi both start as plain BoleanoDto objects, unlike gyg before them and gyj after
        /// them.
        /// </summary>
        private BoleanoDto gyh = new BoleanoDto();
        private BoleanoDto gyi = new BoleanoDto();
        private BoleanoDto gyj = new BoleanoDtoNull();
        private DecimalDto gyk = new DecimalDtoNull();
        private BoleanoDto gyl = new BoleanoDtoNull();
        private TextoDto gym = new TextoDtoNull();
        private BoleanoDto gyn = new BoleanoDtoNull();
        private BoleanoDto gyo = new BoleanoDtoNull();
        private BoleanoDto gyp = new BoleanoDtoNull();
        private TextoDto gyq = new TextoDtoNull();
        private SelecaoDto gyr = new SelecaoDtoNull();
        private SelecaoDto gys = new SelecaoDtoNull();
        private SelecaoDto gyt = new SelecaoDtoNull();
        /// <summary>
        /// gyu, gyv and the InteiroDto gyw form the last run of three plain instances; an
        /// InteiroDtoNull check on a fresh object is false for gyw.
        /// </summary>
        private BoleanoDto gyu = new BoleanoDto();
        private BoleanoDto gyv = new BoleanoDto();
        private InteiroDto gyw = new InteiroDto();
        private BoleanoDto gyx = new BoleanoDtoNull();
        private DecimalDto gyy = new DecimalDtoNull();
        private BoleanoDto gyz = new BoleanoDtoNull();
        private BoleanoDto gza = new BoleanoDtoNull();
        private BoleanoDto gzb = new BoleanoDtoNull();
        /// <summary>
        /// gzc is the only field of its type in this list and starts as a plain instance of that
        /// type.
        /// </summary>
        private IfoodDto gzc = new IfoodDto();
        private BoleanoDto gzd = new BoleanoDtoNull();
        private BoleanoDto gze = new BoleanoDtoNull();
        private BoleanoDto gzf = new BoleanoDtoNull();
        /// <summary>
        /// gzg starts as a plain InteiroDto, as do gzj and gzk a few lines later; these three are
        /// the last of the 13 fields that begin as ordinary objects.
        /// </summary>
        private InteiroDto gzg = new InteiroDto();
        private BoleanoDto gzh = new BoleanoDtoNull();
        private BoleanoDto gzi = new BoleanoDtoNull();
        /// <summary>
        /// gzj and gzk are declared together and both skip the InteiroDtoNull default, while the
        /// InteiroDto fields gzy, haa and hac below return to it.
        /// </summary>
        private InteiroDto gzj = new InteiroDto();
        private InteiroDto gzk = new InteiroDto();
        private BoleanoDto gzl = new BoleanoDtoNull();
        private BoleanoDto gzm = new BoleanoDtoNull();
        private DecimalDto gzn = new DecimalDtoNull();
        private TextoDto gzo = new TextoDtoNull();
        private BoleanoDto gzp = new BoleanoDtoNull();
        private BoleanoDto gzq = new BoleanoDtoNull();
        private BoleanoDto gzr = new BoleanoDtoNull();
        private BoleanoDto gzs = new BoleanoDtoNull();
        private BoleanoDto gzt = new BoleanoDtoNull();
        private BoleanoDto gzu = new BoleanoDtoNull();
        private TextoDto gzv = new TextoDtoNull();
        /// <summary>
        /// gzw is the only SenhaDto field in this list and starts as a SenhaDtoNull placeholder.
        /// </summary>
        private SenhaDto gzw = new SenhaDtoNull();
        private SelecaoDto gzx = new SelecaoDtoNull();
        /// <summary>
        /// From here to the end, every field again starts as its ...DtoNull placeholder, so an
        /// untouched SaidaDto shows the Null runtime type for all of them.
        /// </summary>
        private InteiroDto gzy = new InteiroDtoNull();
        private BoleanoDto gzz = new BoleanoDtoNull();
        private InteiroDto haa = new InteiroDtoNull();
        private SelecaoDto hab = new SelecaoDtoNull();
        private InteiroDto hac = new InteiroDtoNull();
        private SelecaoDto had = new SelecaoDtoNull();
        private BoleanoDto hae = new BoleanoDtoNull();
        private BoleanoDto haf = new BoleanoDtoNull();
        private BoleanoDto hag = new BoleanoDtoNull();
        private BoleanoDto hah = new BoleanoDtoNull();
        private BoleanoDto hai = new BoleanoDtoNull();
        private BoleanoDto haj = new BoleanoDtoNull();
        private TextoDto hak = new TextoDtoNull();
        private BoleanoDto hal = new BoleanoDtoNull();
        private DecimalDto ham = new DecimalDtoNull();
        private BoleanoDto han = new BoleanoDtoNull();
        private BoleanoDto hao = new BoleanoDtoNull();
        private BoleanoDto hap = new BoleanoDtoNull();
        private BoleanoDto haq = new BoleanoDtoNull();
        private BoleanoDto har = new BoleanoDtoNull();
        private BoleanoDto has = new BoleanoDtoNull();
        private SelecaoDto hat = new SelecaoDtoNull();
        private SelecaoDto hau = new SelecaoDtoNull();
        private SelecaoDto hav = new SelecaoDtoNull();
        private SelecaoDto haw = new SelecaoDtoNull();
        private SelecaoDto hax = new SelecaoDtoNull();
        private SelecaoDto hay = new SelecaoDtoNull();
        private SelecaoDto haz = new SelecaoDtoNull();
        private SelecaoDto hba = new SelecaoDtoNull();
        private SelecaoDto hbb = new SelecaoDtoNull();
        private SelecaoDto hbc = new SelecaoDtoNull();
        private SelecaoDto hbd = new SelecaoDtoNull();
        private SelecaoDto hbe = new SelecaoDtoNull();
        /// <summary>
        /// hbf and hbg, then hbk, hbz, hck and hco, are the ComboBoxDto fields in the rest of the
        /// list, each starting as its own ComboBoxDtoNull.
        /// </summary>
        private ComboBoxDto hbf = new ComboBoxDtoNull();
        private ComboBoxDto hbg = new ComboBoxDtoNull();
        private SelecaoDto hbh = new SelecaoDtoNull();
        /// <summary>
        /// hbi and hbl are the only ListaDto fields here; each starts as its own ListaDtoNull, so
        /// the two never share a list object at construction.
        /// </summary>
        private ListaDto hbi = new ListaDtoNull();
        private BoleanoDto hbj = new BoleanoDtoNull();
        private ComboBoxDto hbk = new ComboBoxDtoNull();
        private ListaDto hbl = new ListaDtoNull();
        private BoleanoDto hbm = new BoleanoDtoNull();
        private TextoDto hbn = new TextoDtoNull();
        private BoleanoDto hbo = new BoleanoDtoNull();
        private BoleanoDto hbp = new BoleanoDtoNull();
        private BoleanoDto hbq = new BoleanoDtoNull();
        private BoleanoDto hbr = new BoleanoDtoNull();
        private BoleanoDto hbs = new BoleanoDtoNull();
        private TextoDto hbt = new TextoDtoNull();
        private BoleanoDto hbu = new BoleanoDtoNull();
        private InteiroDto hbv = new InteiroDtoNull();
        private BoleanoDto hbw = new BoleanoDtoNull();
        private InteiroDto hbx = new InteiroDtoNull();
        /// <summary>
        /// hby is the only DataHoraDto field and starts as a DataHoraDtoNull placeholder.
        /// </summary>
        private DataHoraDto hby = new DataHoraDtoNull();
        private ComboBoxDto hbz = new ComboBoxDtoNull();
        private BoleanoDto hca = new BoleanoDtoNull();
        private SelecaoDto hcb = new SelecaoDtoNull();
        private BoleanoDto hcc = new BoleanoDtoNull();
        private BoleanoDto hcd = new BoleanoDtoNull();
        private BoleanoDto hce = new BoleanoDtoNull();
        private BoleanoDto hcf = new BoleanoDtoNull();
        private SelecaoDto hcg = new SelecaoDtoNull();
        private BoleanoDto hch = new BoleanoDtoNull();
        private DecimalDto hci = new DecimalDtoNull();
        private BoleanoDto hcj = new BoleanoDtoNull();
        private ComboBoxDto hck = new ComboBoxDtoNull();
        private DecimalDto hcl = new DecimalDtoNull();
        private BoleanoDto hcm = new BoleanoDtoNull();
        private BoleanoDto hcn = new BoleanoDtoNull();
        private ComboBoxDto hco = new ComboBoxDtoNull();
        private SelecaoDto hcp = new SelecaoDtoNull();
        private BoleanoDto hcq = new BoleanoDtoNull();
        private BoleanoDto hcr = new BoleanoDtoNull();
        private SelecaoDto hcs = new SelecaoDtoNull();
        private BoleanoDto hct = new BoleanoDtoNull();
        private BoleanoDto hcu = new BoleanoDtoNull();
        /// <summary>
        /// hcv is the last of the 244 initializers, and the C# initializer order above runs down to
        /// this line.
        /// </summary>
        private BoleanoDto hcv = new BoleanoDtoNull();
    }
}
