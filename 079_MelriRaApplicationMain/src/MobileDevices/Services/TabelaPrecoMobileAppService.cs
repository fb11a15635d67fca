/*
 * Serves price tables to mobile clients one page at a time, optionally limited by a version
 * timestamp, and reports any failure as the exception message in ApiData.Exception.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class TabelaPrecoMobileAppService : ITabelaPrecoMobileAppService
    {
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;

        public TabelaPrecoMobileAppService(ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead)
        {
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
        }

        /// <summary>
        /// The pagina and tamanho values are passed unchanged to the repository's paged Find, and
        /// the Lista it returns is projected into mobile DTOs.
        /// </summary>
        public async Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> Obter(short pagina, int tamanho, TimeSpan lastTs)
        {
            var result = new ApiData<IEnumerable<TabelaPrecoMobileDto>>();

            try
            {
                var specTabela = EntitySpecification<TabelaPreco>.All();

                // A zero or negative lastTs keeps the all-tables specification, which gives a full
                // load. Only a positive value swaps in VersaoMaior, built on top of All with that
                // timestamp.
                if (lastTs > TimeSpan.Zero)
                {
                    specTabela = TabelaPrecoSpecifications.VersaoMaior(EntitySpecification<TabelaPreco>.All(), lastTs);
                }

                var paginacaoTabelaPrecoSql = await _tabelaPrecoRepositoryRead.Find(specTabela, page: pagina, pageSize: tamanho);
                
                result.Data = paginacaoTabelaPrecoSql.Lista.ProjectedAsCollectionMobileDto();
            }
            catch (Exception ex)
            {
                // On failure Data stays null and only the message is returned.
                result.Exception = ex.Message;
            }

            return result;
        }
    }
}
