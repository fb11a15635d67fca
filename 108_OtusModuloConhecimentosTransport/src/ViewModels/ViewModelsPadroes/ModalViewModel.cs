/*
 * Edits the freight part of a CT-e DTO: an RNTRC value and a list of collection orders
 * (OrdemColetaDto) built one at a time from a set of entry fields. ProjectedAsViewModel copies the
 * DTO's orders into the list and hooks the list's change event so TemItens follows it. It then
 * loads the UF list and fills the entry fields. AdicionarCommand turns the fields into a new order
 * and resets them, and RemoverCommand drops the order passed as its parameter. AtualizarDto writes
 * RNTRC and the orders back, and Dispose unhooks the event before releasing the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class ModalViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        #region Campo

        #endregion Campo

        #region Construtor

        public ModalViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            // The second delegate is the can-execute check, so Adicionar is offered only while
            // PodeAdicionar holds.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        #endregion Construtor

        #region Propriedade

        /// <summary>
        /// With AllowEmptyStrings set to false, empty or whitespace-only text counts as missing and
        /// yields the given message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'RNTRC' é obrigatório.")]
        public string RNTRC
        {
            get { return GetProperty(() => RNTRC); }
            set { SetProperty(() => RNTRC, value); }
        }

        public Lista<OrdemColetaDto> OrdensColeta { get; set; }

        public bool TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public DateTime DataEmissao
        {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value); }
        }

        public string Cnpj
        {
            get { return GetProperty(() => Cnpj); }
            set { SetProperty(() => Cnpj, value); }
        }

        public string CodigoInterno
        {
            get { return GetProperty(() => CodigoInterno); }
            set { SetProperty(() => CodigoInterno, value); }
        }

        public string Ie
        {
            get { return GetProperty(() => Ie); }
            set { SetProperty(() => Ie, value); }
        }

        public Lista<UF> Ufs { get; set; }

        public string Telefone
        {
            get { return GetProperty(() => Telefone); }
            set { SetProperty(() => Telefone, value); }
        }

        #endregion Propriedades

        #region Metodo

        public override void ProjectedAsViewModel()
        {
            // A blank RNTRC on the document falls back to the company's RNTRC, so a new document
            // starts with the company value.
            RNTRC = string.IsNullOrWhiteSpace(Dto.Rntrc) ? Dto.Empresa.Rntrc : Dto.Rntrc;

            OrdensColeta = new Lista<OrdemColetaDto>();
            OrdensColeta.Adicionar(Dto.OrdensColeta);
            // The handler keeps TemItens in step with later adds and removes; the next line sets
            // the starting value from what was just loaded.
            OrdensColeta.AlterouEvent += OrdensColetaOnAlterouEvent;
            TemItens = OrdensColeta.Itens.Any();

            OrdensColeta.PosicionarNoPrimeiro();

            // Ufs must be filled before IniciarPropriedades, which positions it on the company's
            // state; Adicionar later reads its selected item.
            Ufs = new Lista<UF>();
            Ufs.Adicionar(MelriRa.Infrastructure.Crosscutting.ValueObject.ValueObjectService<UF, UFValueObjectRepository>.ObterTodos());
            IniciarPropriedades();
        }

        private void OrdensColetaOnAlterouEvent(object sender, IEnumerable<OrdemColetaDto> ordemColetaDtos)
        {
            TemItens = ordemColetaDtos.Any();
        }

        /// <summary>
        /// Resets the entry fields to a blank order prefilled with the company's CNPJ, IE, main
        /// phone and state; runs on load and after each add, so every new order starts from the
        /// same defaults.
        /// </summary>
        private void IniciarPropriedades()
        {
            Serie = string.Empty;
            Numero = 0;
            DataEmissao = DateTime.Today;
            Cnpj = Dto.Empresa.CpfCnpj;
            CodigoInterno = string.Empty;
            Ie = Dto.Empresa.Ie.Numero;
            Telefone = Dto.Empresa.TelefonePrincipal.Numero;
            // Selects the UF whose IBGE code matches the state of the municipality of the
            // company's main address.
            Ufs.Posicionar(x => x.CodigoIbge.Equals(Dto.Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge));
        }

        public System.Windows.Input.ICommand AdicionarCommand { get; set; }

        public System.Windows.Input.ICommand RemoverCommand { get; set; }

        private bool PodeAdicionar()
        {
            // An order needs a positive number, a CNPJ and an IE, and the list's Numero must be
            // below 10; for example, Numero 0 keeps the command disabled.
            return Numero > 0 && !string.IsNullOrWhiteSpace(Cnpj) && !string.IsNullOrWhiteSpace(Ie) && OrdensColeta.Numero < 10;
        }

        private void Adicionar()
        {
            // The UF is stored as the selected item's Sigla, so a UF must be selected when this
            // runs.
            OrdensColeta.Adicionar(new OrdemColetaDto
            {
                Serie = Serie,
                Cnpj = Cnpj,
                CodigoInterno = CodigoInterno,
                DataEmissao = DataEmissao,
                Ie = Ie,
                Numero = Numero,
                Telefone = Telefone,
                Uf = Ufs.ItemSelecionado.Sigla
            });

            IniciarPropriedades();
        }

        private bool PodeRemover(object obj)
        {
            // Only a non-null OrdemColetaDto can be removed; any other parameter leaves the
            // command disabled.
            return obj.IsNotNull() && obj is OrdemColetaDto;
        }

        private void Remover(object obj)
        {
            OrdensColeta.Remover(obj as OrdemColetaDto);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cteViewModelDto = dto as ConhecimentoTransporteEletronicoDto;

            if (cteViewModelDto.IsNull())
            {
                return;
            }

            cteViewModelDto.Rntrc = RNTRC;
            // The DTO receives the list's Itens, so orders added or removed here replace its
            // previous list.
            cteViewModelDto.OrdensColeta = OrdensColeta.Itens;

            #region AtualizarPropriedades

            base.AtualizarDto(ref cteViewModelDto);

            #endregion AtualizarPropriedades
        }

        public override void Dispose()
        {
            // OrdensColeta is assigned only in ProjectedAsViewModel, so that method must have run
            // before Dispose.
            OrdensColeta.AlterouEvent -= OrdensColetaOnAlterouEvent;
            OrdensColeta.Dispose();
            base.Dispose();
        }

        #endregion Metodo
    }
}
