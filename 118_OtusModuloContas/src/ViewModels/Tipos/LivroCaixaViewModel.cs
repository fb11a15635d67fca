/*
 * Cash-book account type (Codigo 1) in the type combo. It carries no bank or agency data, is
 * always valid and loads nothing during projection.
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.Tipos
{
    public class LivroCaixaViewModel : Tipo
    {
        public LivroCaixaViewModel(Action<BancoDto> adicionarAbaBoleto) : base(adicionarAbaBoleto)
        {
        }

        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Livro caixa"; }
        }

        public override bool Valido
        {
            get { return true; }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            var contaDto = dto as ContaDto;
            if (contaDto.IsNull()) return;

            // Replacing the agency with AgenciaDtoNull drops any bank data the account held, so
            // switching a bank account to cash book clears that data when the DTO is written.
            contaDto.Agencia = new AgenciaDtoNull();

            base.AtualizarDto(ref contaDto);
        }
    }
}
