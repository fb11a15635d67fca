/*
 * Holds the user's choices for a return-file export: a date and a list of NCM codes that starts
 * from a fixed built-in set. A code is either picked from a lookup list through
 * NCMCommandParameter or typed into CodigoNcm. AdicionarNcmCommand then puts it at the top of
 * NcmsSelecionadas unless the same text is already listed. Each row carries its own remove command
 * that calls back into this view model. AtualizarDto copies Data and the codes into a
 * GeradorArquivoDevolucaoIcmsStSimplesNacionalDto, and CriarFormulario builds the form from the
 * current Dto.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    /// <summary>
    /// As IViewModelPrincipal it supplies the list title, the form title and the form itself
    /// through the members in the FICHA region.
    /// </summary>
    public class InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel :
        ViewModelDtoBase<GeradorArquivoDevolucaoIcmsStSimplesNacionalDto>, IViewModelPrincipal
    {
        #region [ VIEWMODEL ]

        /// <summary>
        /// The parameterless form leaves both commands null; only the dto constructor wires them.
        /// </summary>
        public InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel() { }

        public InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel(GeradorArquivoDevolucaoIcmsStSimplesNacionalDto dto) : base(dto)
        {
            // DelegateCommand with a plain Action binds to the parameterless RemoverNcm overload,
            // which clears the lookup selection, not to the overload that removes a row.
            RemoverNCMNBSCommand = new DelegateCommand(RemoverNcm, PodeRemoverNcm);
            // The command is enabled only while PodeAdicionarNcm finds exactly eight digits in
            // CodigoNcm.
            AdicionarNcmCommand = new DelegateCommand(AdicionarNcm, PodeAdicionarNcm);
        }

        #endregion

        #region [ COMANDOS ]
        /// <summary>
        /// Returns true while Ncm holds anything other than an NCMDtoNull instance.
        /// </summary>
        private bool PodeRemoverNcm()
        {
            return !HelperObject.Is<NCMDtoNull>(Ncm);
        }
        /// <summary>
        /// Replaces the selection with a null-object instead of null; CodigoNcm keeps whatever text
        /// it had.
        /// </summary>
        private void RemoverNcm()
        {
            Ncm = new NCMNBSDtoNull();
        }

        public ICommand RemoverNCMNBSCommand { get; set; }

        /// <summary>
        /// A new parameter object is built on every read. It names the lookup view and the callback
        /// that runs when the user picks an entry.
        /// </summary>
        public SelecaoCommandParameter<NCMNBSDto> NCMCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<NCMNBSDto>("NCMListaView", selecionado =>
                {
                    // The picked entry is kept whole in Ncm, while only its code text feeds
                    // CodigoNcm and the add command.
                    Ncm = selecionado;
                    // Only the digits are kept, so a code shown as 1234.56.78 arrives here as
                    // 12345678 and passes the eight-digit check in PodeAdicionarNcm.
                    CodigoNcm = HelperString.ApenasNumeros(selecionado.Codigo);
                    // Focus is moved in a deferred callback instead of straight after the
                    // selection is stored.
                    DormirAsync(100, x =>
                    {
                        // Toggled instead of set to true: DevExpress SetProperty raises a change
                        // only when the value differs, so flipping makes every selection notify
                        // the bound view.
                        FocoNoAdicionar = !FocoNoAdicionar;
                    });
                }, true);
            }
        }

        /// <summary>
        /// Can hold a lookup entry, an NCMNBSDtoNull after the parameterless RemoverNcm, or null
        /// after AdicionarNcm.
        /// </summary>
        public NCMNBSDto Ncm
        {
            get => GetProperty(() => Ncm);
            set => SetProperty(() => Ncm, value);
        }

        /// <summary>
        /// Raw text, either typed or copied from a selection. AdicionarNcm stores it in
        /// NcmsSelecionadas exactly as it stands, punctuation included.
        /// </summary>
        public string CodigoNcm
        {
            get => GetProperty(() => CodigoNcm);
            set => SetProperty(() => CodigoNcm, value);
        }

        /// <summary>
        /// Example: 1234.56.78 strips to 12345678, whose length is 8, so the command is enabled;
        /// 1234567 gives length 7 and disables it; null or empty text is rejected before any
        /// stripping.
        /// </summary>
        private bool PodeAdicionarNcm()
        {
            return !HelperString.IsNullOrEmpty(CodigoNcm)
                && HelperString.ApenasNumeros(CodigoNcm).Length == 8;
        }

        public ICommand AdicionarNcmCommand { get; set; }

        /// <summary>
        /// Runs only when PodeAdicionarNcm allows it, so CodigoNcm holds eight digits, possibly
        /// mixed with other characters.
        /// </summary>
        private void AdicionarNcm()
        {
            // The duplicate test is an exact string match on the stored codes, so 1234.56.78 and
            // 12345678 count as different entries.
            if (NcmsSelecionadas.Existe(x => x.CodigoNcm.Equals(CodigoNcm)))
            {
                // Shows a warning and inserts nothing, but the clearing steps below still run.
                DialogoFactory.MostrarDialogoConfirma(@"Código já consta na listagem", false, HorizontalAlignment.Center);
            }
            else
            {
                // Index 0 puts the newest code at the top. Here RemoverNcm resolves to the object
                // overload, so the row's own command removes that row.
                NcmsSelecionadas.Inserir(0, new NcmSelecionadaViewModel(CodigoNcm, RemoverNcm));
            }
            // Both inputs are cleared on either path, after a duplicate warning as well as after
            // an insert, so the next code starts from empty fields.
            Ncm = null;
            CodigoNcm = null;
            // Toggled for the same reason as FocoNoAdicionar, so the view returns focus to the
            // code field even when the value would otherwise repeat.
            FocoNoNcm = !FocoNoNcm;
        }

        /// <summary>
        /// Receives the row as the command parameter. Anything that is not a
        /// NcmSelecionadaViewModel reaches Remover as null through the as cast.
        /// </summary>
        private void RemoverNcm(object ncm)
        {
            NcmsSelecionadas.Remover(ncm as NcmSelecionadaViewModel);
        }
        #endregion

        #region [ PROPRIEDADES ]

        /// <summary>
        /// Passed unchanged into the DTO by AtualizarDto.
        /// </summary>
        public DateTime Data { get => GetProperty(() => Data); set => SetProperty(() => Data, value); }

        /// <summary>
        /// Rebuilt from the built-in codes each time ProjectedAsViewModel runs, which drops any
        /// additions or removals made before that call.
        /// </summary>
        public Lista<NcmSelecionadaViewModel> NcmsSelecionadas
        { get => GetProperty(() => NcmsSelecionadas); set => SetProperty(() => NcmsSelecionadas, value); }

        /// <summary>
        /// This code only ever flips these two flags and never sets them to a fixed value; each
        /// flip is a focus signal for the view.
        /// </summary>
        public bool FocoNoNcm { get => GetProperty(() => FocoNoNcm); set => SetProperty(() => FocoNoNcm, value); }
        public bool FocoNoAdicionar { get => GetProperty(() => FocoNoAdicionar); set => SetProperty(() => FocoNoAdicionar, value); }

        #endregion

        #region [ PROJECTAS ]

        /// <summary>
        /// Sets the starting state: a fixed default date and a fresh list filled from NcmsIniciais
        /// in the order they are listed.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Data = new DateTime(2024, 10, 31);

            NcmsSelecionadas = new Lista<NcmSelecionadaViewModel>();
            // Entries go in as written through Adicionar, without the duplicate check and the
            // eight-digit test that AdicionarNcm applies, and each is appended in list order
            // rather than inserted at the top.
            foreach (var ncm in NcmsIniciais)
            {
                NcmsSelecionadas.Adicionar(new NcmSelecionadaViewModel(ncm, RemoverNcm));
            }
        }

        /// <summary>
        /// Returns a new list on every read, so callers cannot change the starting codes; changing
        /// the default set means editing these strings.
        /// </summary>
        private IEnumerable<string> NcmsIniciais
        {
            get => new List<string>()
            {
                "38151210",
                "38151290",
                "39171010",
                "39171021",
                "39171029",
                "39172100",
                "39172210",
                "39172290",
                "39172300",
                "39172900",
                "39173100",
                "39173210",
                "39173221",
                "39173229",
                "39173230",
                "39173240",
                "39173251",
                "39173259",
                "39173290",
                "39173300",
                "39173900",
                "39174010",
                "39174090",
                "39181000",
                "39233000",
                "39263000",
                "40103100",
                "40103200",
                "40103300",
                "40103400",
                "40103500",
                "40103600",
                "40103900",
                "40169300",
                "48239091",
                "48239099",
                "40161010",
                "40169990",
                "57050000",
                "59039000",
                "59090000",
                "63061200",
                "63061910",
                "63061990",
                "65061000",
                "68132000",
                "68138110",
                "68138190",
                "68138910",
                "68138990",
                "70071100",
                "70072100",
                "70091000",
                "70140000",
                "73201000",
                "73202010",
                "73202090",
                "73209000",
                "73251000",
                "73259100",
                "73259910",
                "73259990",
                "78060010",
                "78060020",
                "78060090",
                "80070090",
                "83012000",
                "83016000",
                "83017000",
                "83021000",
                "83023000",
                "83100000",
                "84073110",
                "84073190",
                "84073200",
                "84073310",
                "84073390",
                "84073410",
                "84073490",
                "84082010",
                "84082020",
                "84082030",
                "84082090",
                "8409911",
                "84099111",
                "84099112",
                "84099113",
                "84099114",
                "84099115",
                "84099116",
                "84099117",
                "84099118",
                "84099120",
                "84099130",
                "84099140",
                "84099190",
                "8409991",
                "84099912",
                "84099914",
                "84099915",
                "84099917",
                "8409992",
                "84099921",
                "84099929",
                "84099930",
                "84099941",
                "84099949",
                "84099951",
                "84099959",
                "84099961",
                "84099969",
                "84099971",
                "84099979",
                "84099991",
                "84099999",
                "84122110",
                "84122190",
                "84122900",
                "84133010",
                "84133020",
                "84133030",
                "84133090",
                "84141000",
                "84148011",
                "84148012",
                "84148013",
                "84148019",
                "84148021",
                "84148022",
                "84148029",
                "84139190",
                "84149010",
                "84149031",
                "84149032",
                "84149033",
                "84149034",
                "84149039",
                "84152010",
                "84152090",
                "84212300",
                "84212990",
                "84219110",
                "84219191",
                "84219199",
                "84219910",
                "84219920",
                "84219991",
                "84219999",
                "84241000",
                "84213100",
                "84213200",
                "84254200",
                "84311010",
                "84314921",
                "84314922",
                "84314923",
                "84314929",
                "84339090",
                "84811000",
                "84812011",
                "84812019",
                "84812090",
                "84818092",
                "84821010",
                "84821090",
                "84822010",
                "84822090",
                "84823000",
                "84824000",
                "84825010",
                "84825090",
                "84828000",
                "8482911",
                "84829111",
                "84829119",
                "84829120",
                "84829130",
                "84829190",
                "84829910",
                "84829990",
                "84831011",
                "84831019",
                "84831020",
                "84831030",
                "84831040",
                "84831050",
                "84831090",
                "84833010",
                "84833021",
                "84833029",
                "84833090",
                "84834010",
                "84834090",
                "84835010",
                "84835090",
                "8483601",
                "84836011",
                "84836019",
                "84836090",
                "84841000",
                "84842000",
                "84849000",
                "85052010",
                "85052090",
                "85071010",
                "85071090",
                "85111000",
                "85112010",
                "85112090",
                "85113010",
                "85113020",
                "85114000",
                "85115010",
                "85115090",
                "85118010",
                "85118020",
                "85118030",
                "85118090",
                "85119000",
                "8512201",
                "85122011",
                "85122019",
                "85122021",
                "85122022",
                "85122023",
                "85122029",
                "85124010",
                "85124020",
                "85171410",
                "85181010",
                "85181090",
                "85182100",
                "85182200",
                "85182910",
                "85182990",
                "85183000",
                "85184000",
                "85185000",
                "85189010",
                "85189090",
                "85198110",
                "85198120",
                "85198190",
                "85255011",
                "85255019",
                "85256010",
                "85272100",
                "85272900",
                "85291020",
                "85291090",
                "85340011",
                "85340012",
                "85340013",
                "85340019",
                "85340031",
                "85340032",
                "85340033",
                "85340039",
                "85340051",
                "85340059",
                "85353013",
                "85353017",
                "85353018",
                "85353019",
                "85353023",
                "85353027",
                "85353028",
                "85353029",
                "85365010",
                "85365020",
                "85365030",
                "85365090",
                "85361000",
                "85362000",
                "85364100",
                "85364900",
                "85381000",
                "85389010",
                "85389020",
                "85389090",
                "85391010",
                "85391090",
                "85392110",
                "85392190",
                "85392200",
                "85392910",
                "85392990",
                "85442000",
                "85443000",
                "87071000",
                "87079010",
                "87079090",
                "87081000",
                "87082100",
                "87082200",
                "87082911",
                "87082912",
                "87082913",
                "87082914",
                "87082919",
                "87082991",
                "87082992",
                "87082993",
                "87082994",
                "87082995",
                "87082999",
                "87083011",
                "87083019",
                "87083090",
                "87084011",
                "87084019",
                "87084080",
                "87084090",
                "8708501",
                "87085011",
                "87085012",
                "87085019",
                "87085080",
                "8708509",
                "87085091",
                "87085099",
                "87087010",
                "87087090",
                "87089100",
                "87089200",
                "87089300",
                "87089411",
                "87089412",
                "87089413",
                "87089481",
                "87089482",
                "87089483",
                "87089490",
                "87089510",
                "87089521",
                "87089522",
                "87089529",
                "87089910",
                "87089990",
                "87141000",
                "87169090",
                "9026101",
                "90261011",
                "90261019",
                "90261021",
                "90261029",
                "90262010",
                "90262090",
                "90291010",
                "90291090",
                "90292010",
                "90292020",
                "90299010",
                "90299090",
                "90303321",
                "90318040",
                "90328921",
                "90328922",
                "90328923",
                "90328924",
                "90328925",
                "90328929",
                "91040000",
                "94012000",
                "94019900",
                "96138000",
                "40091100",
                "40091210",
                "40091290",
                "40092110",
                "40092190",
                "40092210",
                "40092290",
                "40093100",
                "40093210",
                "40093290",
                "40094100",
                "40094210",
                "40094290",
                "45049000",
                "68129910",
                "48234000",
                "39191010",
                "39191020",
                "39191090",
                "39199010",
                "39199020",
                "39199090",
                "87082999",
                "84123110",
                "84131900",
                "84135090",
                "84138100",
                "84136019",
                "84137010",
                "84145910",
                "84145990",
                "84213990",
                "85011019",
                "85013110",
                "85045000",
                "85072010",
                "85072090",
                "85073011",
                "85073019",
                "85073090",
                "90328981",
                "90328982",
                "90328983",
                "90328984",
                "90328989",
                "90328990",
                "90271000",
                "40081100",
                "56012219",
                "57032900",
                "57033900",
                "59119000",
                "69039099",
                "70072900",
                "73151100",
                "84189900",
                "84195010",
                "84195021",
                "84195022",
                "84195029",
                "84195090",
                "84249090",
                "84254910",
                "84314100",
                "85016100",
                "85311090",
                "90141000",
                "90251990",
                "90259010",
                "90269010",
                "90269020",
                "90269090",
                "90321010",
                "90321090",
                "90322000",
                "85071010",
                "73110000",
                "85185000",
                "85219090",
                "73151210",
                "87169010",
                "87169090",
                "73229010",
            };
        }

        #endregion

        #region [ ATUALIZAR DTO ]
        /// <summary>
        /// Fills the export DTO from the screen. When dto is not a
        /// GeradorArquivoDevolucaoIcmsStSimplesNacionalDto, the method returns without touching it
        /// and without calling base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var gerarArquivoDevolucaoIcmsStSimplesNacionalDto = dto as GeradorArquivoDevolucaoIcmsStSimplesNacionalDto;

            if (HelperObject.IsNull(gerarArquivoDevolucaoIcmsStSimplesNacionalDto))
            {
                return;
            }

            gerarArquivoDevolucaoIcmsStSimplesNacionalDto.Data = Data;
            // Select is deferred, so the sequence over NcmsSelecionadas.Itens is only enumerated
            // when the DTO's Ncms is read.
            gerarArquivoDevolucaoIcmsStSimplesNacionalDto.Ncms = NcmsSelecionadas.Itens.Select(x => x.CodigoNcm);

            // The typed local is passed by ref to the base implementation after both fields are
            // set.
            base.AtualizarDto(ref gerarArquivoDevolucaoIcmsStSimplesNacionalDto);
        }
        #endregion

        #region [ FICHA ]
        /// <summary>
        /// Returns an empty list title.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        /// <summary>
        /// Passes the current Dto to the new form.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new GeradorArquivoDevolucaoIcmsStSimplesNacionalFormulario(Dto);
        }

        /// <summary>
        /// Returns a fixed form title.
        /// </summary>
        public string ToTituloFicha()
        {
            return @"Geração de arquivo devolução ICMS-ST";
        }
        #endregion
    }
}
