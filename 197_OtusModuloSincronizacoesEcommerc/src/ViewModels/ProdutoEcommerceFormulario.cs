/*
 * Builds the tabbed form for one product sync DTO. The constructor only stores the DTO and
 * callback. The tabs are built later in SetarService, because the main and images view models take
 * the service when they are constructed. Every tab view model gets the same Dto instance, and a
 * grade tab is added only when the DTO has grades.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceFormulario : FormularioEntity<ProdutoSincronizacaoEcommerceDto>
    {
        private readonly Action<ProdutoSincronizacaoEcommerceDto> _callback;
        private IWService _service;

        public ProdutoEcommerceFormulario(ProdutoSincronizacaoEcommerceDto dto, Action<ProdutoSincronizacaoEcommerceDto> callback) : base(dto)
        {
            _callback = callback;
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(new ProdutoEcommerceAbaViewModel(new ProdutoEcommerceViewModel(Dto, _service, _callback)),
                                  new ProdutoEcommerceImagensAbaViewModel(new ProdutoEcommerceImagensViewModel(Dto, _service)),
                                  new ProdutoEcommerceFichaTecnicaAbaViewModel(new ProdutoEcommerceFichaTecnicaViewModel(Dto)),
                                  new ProdutoEcommerceEspecificacoesAbaViewModel(new ProdutoEcommerceEspecificacoesViewModel(Dto)),
                                  new ProdutoEcommerceEnvioAbaViewModel(new ProdutoEcommerceEnvioViewModel(Dto)));

            // Dto.Grades is enumerated directly here, so it must be non-null when the tabs are
            // built.
            if (Dto.Grades.Any())
            {
                AdicionarProjetarAbas(new ProdutoEcommerceGradeAbaViewModel(
                    new ProdutoEcommerceGradeViewModel(Dto.Grades.ToListEmptyWhenNull())));
            }
        }

        /// <summary>
        /// CriarAbas is reached only from here, so the form has none of these tabs until a service
        /// is supplied.
        /// </summary>
        public void SetarService(IWService service)
        {
            _service = service;

            CriarAbas();
        }
    }
}
