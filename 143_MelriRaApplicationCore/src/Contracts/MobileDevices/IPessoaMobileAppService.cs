/*
 * Declares the person-record operations for mobile clients, mostly async and returning ApiData. A
 * record is read by reference and TipoPessoaCadastro, or in pages filtered by a TimeSpan version.
 * SalvarCliente is the only member taking an IUsuarioIdentity. The rest look up card
 * administrators, other information, pending receipts or clients by phone.
 */
using System;
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Mobiles;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{

    public interface IPessoaMobileAppService
    {
        ApiData<PessoaMobileDto2> Obter(string pessoaReferencia, TipoPessoaCadastro tipoCadastro);
        /// <summary>
        /// pagina is a short, so a page index above 32767 cannot be expressed; registros is an int
        /// and versao a TimeSpan.
        /// </summary>
        Task<ApiData<IEnumerable<PessoaMobileDto2>>> Obter(short pagina, int registros, TimeSpan versao, TipoPessoaCadastro tipoCadastro);
        Task<ApiData<PessoaMobileDto2>> SalvarCliente(PessoaMobileDto2 dto, IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<AdministradoraCartaoMobileDto>>> ObterAministradorasCartao();
        Task<ApiData<PessoaOutrasInformacoesDto>> ObterOutrasInformacoes(string pessoaReferencia);
        Task<ApiData<IEnumerable<ParcelaMobileDto>>> ObterRecebimentosPendentes(string pessoaReferencia);
        Task<ApiData<IEnumerable<PessoaMobileDto2>>> ObterClientesPorTelefone(string telefone);
    }
}
