/*
 * Edits the vehicle owner data of a transport document. It can be built in two ways. Built from a
 * PessoaDto, it fills the name, CPF/CNPJ and state registration from that person. It offers only
 * the person's vehicles that have a charter authorization term or a state registration number. It
 * preselects the first vehicle, the last owner type and the UF of the person's main address. Built
 * from a ProprietarioVeiculoDto, only the base receives the DTO, and ProjectedAsViewModel fills
 * the lists and fields from it. In both cases, a subscription to the vehicle selection copies the
 * selected vehicle's two registration fields into the editable properties. AtualizarDto writes the
 * values back, and Dispose releases the subscription and the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class ProprietarioVeiculoViewModel : ViewModelDtoBase<ProprietarioVeiculoDto>
    {
        /// <summary>
        /// Holds the vehicle selection subscription. ProjectedAsViewModel disposes it before
        /// replacing it, and Dispose releases it.
        /// </summary>
        private IDisposable _veiculosDisposabel;

        #region Propriedades

        /// <summary>
        /// The lists are created at declaration so both constructors and ProjectedAsViewModel can
        /// add to them without null checks.
        /// </summary>
        public Lista<KeyValuePair<string, TipoProprietarioVeiculoCte>> TiposProprietario { get; set; } =
            new Lista<KeyValuePair<string, TipoProprietarioVeiculoCte>>();

        public Lista<VeiculoDto> Veiculos { get; set; } = new Lista<VeiculoDto>();

        public Lista<UFDto> Ufs { get; set; } = new Lista<UFDto>();

        #endregion

        #region Construtor

        public ProprietarioVeiculoViewModel(PessoaDto pessoaDto)
        {
            Nome = pessoaDto.Nome;
            CpfCnpj = pessoaDto.CpfCnpjFormatado;
            // pessoaDto.Ie is read without a null check.
            InscricaoEstadual = pessoaDto.Ie.Numero;

            // Both fields start empty and are then overwritten by AlterouVeiculo with the first
            // vehicle's values.
            NumeroRegistroEstadual = string.Empty;
            TermoAutorizacaoFretamento = string.Empty;

            // A vehicle qualifies when either string is non-empty. For example, a term of "" with
            // a registration of "123" is included, and two empty values exclude the vehicle.
            Veiculos.Adicionar(pessoaDto.Veiculos.Where(x => !string.IsNullOrEmpty(x.TermoAutorizacaoFretamento) ||
                                                             !string.IsNullOrEmpty(x.NumeroRegistroEstadual)));

            // Subscribing before positioning lets the selection change below copy the vehicle's
            // fields.
            _veiculosDisposabel = Veiculos.WhenAlterouItemSelecionado.Subscribe(AlterouVeiculo);

            Veiculos.PosicionarNoPrimeiro();

            // The call is made directly with the current selection. AlterouVeiculo reads the
            // vehicle without a null check, so this line relies on the filter having left at least
            // one vehicle.
            AlterouVeiculo(Veiculos.ItemSelecionado);

            TiposProprietario.Adicionar(HelperEnum.ObterParDeValores<TipoProprietarioVeiculoCte>());
            // The last pair returned for TipoProprietarioVeiculoCte is the default owner type.
            TiposProprietario.PosicionarNoUltimo();

            Ufs.Adicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Nome));
            // The default UF is the one whose Sigla matches the state of the person's main-address
            // municipality.
            Ufs.Posicionar(x => x.Sigla == pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla);
        }


        /// <summary>
        /// Replaces whatever the user typed in these two fields with the newly selected vehicle's
        /// values.
        /// </summary>
        private void AlterouVeiculo(VeiculoDto veiculo)
        {
            TermoAutorizacaoFretamento = veiculo.TermoAutorizacaoFretamento;
            NumeroRegistroEstadual = veiculo.NumeroRegistroEstadual;
        }

        public ProprietarioVeiculoViewModel(ProprietarioVeiculoDto dto) : base(dto)
        {
        }

        #endregion

        #region Propriedades INPC

        [Required(ErrorMessage = "O campo 'CPF/CNPJ' é obrigatório.", AllowEmptyStrings = false)]
        public string CpfCnpj
        {
            get { return GetProperty(() => CpfCnpj); }
            set { SetProperty(() => CpfCnpj, value); }
        }

        public string TermoAutorizacaoFretamento
        {
            get { return GetProperty(() => TermoAutorizacaoFretamento); }
            set { SetProperty(() => TermoAutorizacaoFretamento, value); }
        }

        public string NumeroRegistroEstadual
        {
            get { return GetProperty(() => NumeroRegistroEstadual); }
            set { SetProperty(() => NumeroRegistroEstadual, value); }
        }

        [Required(ErrorMessage = "O campo 'Nome' é obrigatório.", AllowEmptyStrings = false)]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        [Required(ErrorMessage = "O campo 'Inscrição estadual' é obrigatório.", AllowEmptyStrings = false)]
        public string InscricaoEstadual
        {
            get { return GetProperty(() => InscricaoEstadual); }
            set { SetProperty(() => InscricaoEstadual, value); }
        }

        #endregion

        #region Classes Parciais

        /// <summary>
        /// Fills the lists and fields from the DTO passed to the second constructor.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            TiposProprietario.Adicionar(HelperEnum.ObterParDeValores<TipoProprietarioVeiculoCte>());
            // The owner type is matched by enum value against Dto.TipoProprietario.
            TiposProprietario.Posicionar(x => x.Value == Dto.TipoProprietario);

            Nome = Dto.Nome;
            CpfCnpj = Dto.CpfCnpj;
            InscricaoEstadual = Dto.InscricaoEstadual;
            NumeroRegistroEstadual = Dto.NumeroRegistroEstadual;
            TermoAutorizacaoFretamento = Dto.TermoAutorizacaoFretamento;
            // Only the DTO's single vehicle is offered here, unlike the filtered list built from a
            // person.
            Veiculos.Adicionar(Dto.Veiculo);
            // Disposing any earlier subscription first keeps AlterouVeiculo from being hooked
            // twice.
            _veiculosDisposabel?.Dispose();
            _veiculosDisposabel = Veiculos.WhenAlterouItemSelecionado.Subscribe(AlterouVeiculo);
            // If positioning raises the selection notice, AlterouVeiculo replaces the two
            // registration fields copied just above with the vehicle's own values.
            Veiculos.Posicionar(x => x.Placa == Dto.Veiculo.Placa);

            Ufs.Adicionar(UFValueObjectService.ObterDtos().OrderBy(x => x.Nome));
            Ufs.Posicionar(x => x.Sigla == Dto.Uf);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var proprietarioVeiculoDto = dto as ProprietarioVeiculoDto;
            // When dto is not a ProprietarioVeiculoDto, nothing is written and the base is not
            // called.
            if (HelperObject.IsNull(proprietarioVeiculoDto)) return;

            proprietarioVeiculoDto.CpfCnpj = CpfCnpj;
            proprietarioVeiculoDto.TermoAutorizacaoFretamento = TermoAutorizacaoFretamento;
            proprietarioVeiculoDto.NumeroRegistroEstadual = NumeroRegistroEstadual;
            proprietarioVeiculoDto.Nome = Nome;
            proprietarioVeiculoDto.InscricaoEstadual = InscricaoEstadual;
            // Ufs.ItemSelecionado is dereferenced directly, so a UF must be selected when this
            // runs.
            proprietarioVeiculoDto.Uf = Ufs.ItemSelecionado.Sigla;
            proprietarioVeiculoDto.Veiculo = Veiculos.ItemSelecionado;

            base.AtualizarDto(ref proprietarioVeiculoDto);
        }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            // The subscription is released before the lists are disposed. Each member is then set
            // to null, and the null-conditional calls let a repeated Dispose pass over members
            // already cleared.
            _veiculosDisposabel?.Dispose();
            _veiculosDisposabel = null;
            Veiculos?.Dispose();
            Veiculos = null;
            Ufs?.Dispose();
            Ufs = null;
            TiposProprietario?.Dispose();
            TiposProprietario = null;
            base.Dispose();
        }

        #endregion
    }
}
