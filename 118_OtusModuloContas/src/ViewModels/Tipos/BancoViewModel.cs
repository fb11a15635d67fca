/*
 * Bank account type (Codigo 2) in the account form's type combo, wrapping the account's
 * AgenciaDto. Agency fields live in a child AgenciaViewModel whose changes re-raise Valido, and
 * the bank is picked through a selection command parameter whose callback assigns Banco. Each
 * change of Banco re-evaluates whether boletos may be issued, rebuilds the EmiteBoleto toggle and
 * refreshes the bank label. AtualizarDto writes the agency data and the chosen bank into
 * ContaDto.Agencia.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Contas.ViewModels.Tipos
{
    public class BancoViewModel : Tipo
    {
        /// <summary>
        /// Kept for reading the bank during projection and the existing boleto when rebuilding
        /// EmiteBoleto.
        /// </summary>
        private readonly AgenciaDto _agenciaDto;
        
        public BancoViewModel(AgenciaDto dto, Action<BancoDto> adicionarAbaBoleto) : base(adicionarAbaBoleto)
        {
            _agenciaDto = dto;

            Agencia = new AgenciaViewModel(dto);
            Agencia.PropertyChanged += AgenciaOnPropertyChanged;
        }

        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Banco"; }
        }

        public SelecaoCommandParameter<BancoDto> BancoCommandParameter
        {
            get
            {
                // A new parameter object is built on every read; its callback assigns Banco, which
                // runs OnBancoChanged.
                return new SelecaoCommandParameter<BancoDto>("BancoListaView",
                    banco =>
                    {
                        Banco = banco;
                    }, true);
            }
        }

        public BancoDto Banco
        {
            get { return GetProperty(() => Banco); }
            set { SetProperty(() => Banco, value, OnBancoChanged); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Banco' é obrigatório.")]
        public string CodigoDescricaoBanco
        {
            // Empty when no bank or a BancoDtoNull is set, which fails the Required rule;
            // otherwise code 1 with description "Banco X" gives "1 - Banco X".
            get { return Banco.IsNull() || Banco.Is<BancoDtoNull>() ? string.Empty : string.Format("{0} - {1}", Banco.Codigo, Banco.Descricao); }
        }

        public AgenciaViewModel Agencia
        {
            get { return GetProperty(() => Agencia); }
            set { SetProperty(() => Agencia, value); }
        }

        public EmiteBoletoViewModel EmiteBoleto
        {
            get { return GetProperty(() => EmiteBoleto); }
            set { SetProperty(() => EmiteBoleto, value); }
        }

        public override bool Valido
        {
            // Valid only when this entry's own rules and the agency's rules both pass.
            get { return base.Valid && Agencia.Valido; }
        }

        public override string[] Pendencies
        {
            get
            {
                var list = new List<string>();
                list.AddRange(base.Pendencies);
                list.AddRange(((Validation) Agencia).Pendencies);
                return list.ToArray();
            }
        }

        private void AgenciaOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        private void OnBancoChanged()
        {
            // Boleto issuing is switched off when the bank has no transmission types and no
            // DePagarService.Contas entry matches its code. cod_banco goes through
            // HelperString.ToInt and back to text before it is compared with Banco.Codigo as text.
            // The flag is only cleared here and never set to true.
            if (Banco.TiposTransmissao.Any() == false && DePagarService.Contas.Any(x => HelperString.ToInt(x.cod_banco).ToString() == Banco.Codigo.ToString()) == false)
            {
                Banco.PermiteEmitirBoleto = false;
            }

            // The toggle starts on when the agency already has a real boleto; Criar returns null
            // when the bank does not allow boletos, which leaves EmiteBoleto empty.
            EmiteBoleto = new EmiteBoletoViewModel(Banco, AdicionarAbaBoleto).Criar(_agenciaDto.Boleto.Is<BoletoDtoNull>() == false);

            RaisePropertyChanged(() => CodigoDescricaoBanco);
        }

        public override void AtualizarAbaBoleto()
        {
            AdicionarAbaBoleto?.Invoke(Banco);
        }

        public override void ProjectedAsViewModel()
        {
            // Assigning Banco runs OnBancoChanged when the value differs, so projection also
            // rebuilds the boleto toggle.
            Banco = _agenciaDto.Banco;

            Agencia.ProjectedAsViewModel();
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            var contaDto = dto as ContaDto;
            if (contaDto.IsNull()) return;

            Agencia.AtualizarDto(ref contaDto);

            contaDto.Agencia.Banco = new BancoDto();
            // The chosen bank object itself is stored on the account's agency.
            contaDto.Agencia.Banco = Banco;
        }

        public override void Dispose()
        {
            // Detaches from the agency so it stops pushing Valido changes to this entry.
            Agencia.PropertyChanged -= AgenciaOnPropertyChanged;
            base.Dispose();
        }
    }
}
