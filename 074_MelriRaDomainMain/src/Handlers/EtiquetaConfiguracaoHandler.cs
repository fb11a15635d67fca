/*
 * Creates two default label-printing configurations for each newly added company, whether it is a
 * Matriz or a Filial. Each configuration is built with FluentFactory builders in three parts: a
 * page, the label size, and the fields printed on the label. The "Gôndola" configuration is a
 * single 7 by 3 label per page with a description, a barcode and a price. The "Padrão"
 * configuration fits five 4 by 3 labels across a 21 by 29 page and prints a description and a
 * price. Both configurations are tied to the company through its Id, converted to a string, and
 * are passed to the write repository through Add.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Handles the after-add event for two entity types, Matriz and Filial. Each event gets its own
    /// Handle overload, and both overloads produce the same configurations. The only value taken
    /// from the event is the Id of the added entity. Nothing is read back or checked first. If the
    /// same entity is handled twice, Add is called again, and nothing in this class checks for
    /// duplicates.
    /// </summary>
    [DoNotVirtualizeAttribute]
    public class EtiquetaConfiguracaoHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>, IDomainEventHandler<DepoisAdicionarEntityEvent<Filial>>
    {
        /// <summary>
        /// This is the only dependency the class has. Every configuration built here is passed to
        /// its Add method, two calls for each event handled. The class never reads, updates or
        /// removes anything through this repository.
        /// </summary>
        private readonly IRepositoryWrite<EtiquetaConfiguracao> _etiquetaConfiguracaoRepositoryWrite;

        /// <summary>
        /// The repository is given from outside, so whoever builds the handler decides where the
        /// configurations end up. The constructor keeps the repository as it is and does not check
        /// it for null.
        /// </summary>
        public EtiquetaConfiguracaoHandler(IRepositoryWrite<EtiquetaConfiguracao> etiquetaConfiguracaoRepositoryWrite)
        {
            // The field is readonly, so both Handle overloads use the same repository instance for
            // the whole life of the handler.
            _etiquetaConfiguracaoRepositoryWrite = etiquetaConfiguracaoRepositoryWrite;
        }

        /// <summary>
        /// Runs when a Matriz is added. In the Gôndola configuration, the page and the label are
        /// both 7 by 3 with one column, so each page holds exactly one label. The barcode starts at
        /// X 0.1 with width 3.5 and ends at 3.6. The price starts at 3.65 with width 3, ending at
        /// 6.65, which is inside the width of 7. Both start at Y 1 with height 1.75 and end at
        /// 2.75, under the height of 3. The description has height 1 and no SetarPosicaoX or
        /// SetarPosicaoY call, so its position is whatever the factory gives by default.
        /// </summary>
        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            //Configurações etiqueta de gondola
            _etiquetaConfiguracaoRepositoryWrite.Add(
                FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                    .SetarDescricao("Gôndola")
                    .SetarCodigoOrigemDado(CodigoOrigemDado.Pessoal)
                    .SetarPagina(
                        FluentFactory<PaginaFactory>.Init()
                            .SetarColunas(1)
                            .SetarLargura(7)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .SetarEmpresaReferencia(domainEvent.Entity.Id.ToString())
                    .SetarEtiqueta(
                        FluentFactory<EtiquetaFactory>.Init()
                            .SetarLargura(7)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo(1) //Descrição Produto
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(10)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(7)
                            .SetarAltura(1)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarLargura(3.5M)
                            .SetarAltura(1.75M)
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(8)
                            .SetarCor("Black")
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Esquerda)
                            .SetarPadraoCodigoBarra("EAN13")
                            .SetarOrientacaoCodigoBarras("Normal")
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.CodigoProduto) //Código do produto (Código de barras ou Interno)
                            .SetarPosicaoX(0.1M)
                            .SetarPosicaoY(1)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarLargura(3)
                            .SetarAltura(1.75M)
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(20)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.ValorTotal) //Valor
                            .SetarPosicaoX((3.65M))
                            .SetarPosicaoY(1)
                            .SetarCasasDecimais(2)
                            .Criar()
                    )
                    .Criar()
            );

            //Configurações etiqueta padrão
            _etiquetaConfiguracaoRepositoryWrite.Add(
                FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                    .SetarDescricao("Padrão")
                    .SetarCodigoOrigemDado(CodigoOrigemDado.Pessoal)
                    .SetarPagina(
                        FluentFactory<PaginaFactory>.Init()
                            .SetarColunas(5)
                            .SetarLargura(21)
                            .SetarAltura(29)
                            .SetarMargemDireita(0.5M)
                            .SetarMargemEsquerda(0.5M)
                            .SetarMargemInferior(1)
                            .SetarMargemSuperior(1)
                            .Criar()
                    )
                    .SetarEmpresaReferencia(domainEvent.Entity.Id.ToString())
                    .SetarEtiqueta(
                        FluentFactory<EtiquetaFactory>.Init()
                            .SetarLargura(4)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo(1) //Descrição Produto
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(12)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(3.5M)
                            .SetarAltura(1)
                            .SetarPosicaoX(0.25M)
                            .SetarPosicaoY(0.25M)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.ValorTotal) //Valor
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(16)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(3.5M)
                            .SetarAltura(1.25M)
                            .SetarPosicaoX(0.25M)
                            .SetarPosicaoY(1.5M)
                            .SetarCasasDecimais(2)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .Criar()
            );
        }

        /// <summary>
        /// Builds the same two configurations as the Matriz overload, value for value, and only the
        /// event type differs. A layout change made in one overload is not carried over to the
        /// other, so both have to be edited together. In the Padrão configuration, the page width
        /// minus the margins is 21 − 0.5 − 0.5 = 20, which equals five labels of width 4. Inside
        /// each 4 by 3 label, the description spans X 0.25 to 3.75 and Y 0.25 to 1.25. The price
        /// spans Y 1.5 to 2.75 and has 2 decimal places.
        /// </summary>
        public void Handle(DepoisAdicionarEntityEvent<Filial> domainEvent)
        {
            //Configurações etiqueta de gondola
            _etiquetaConfiguracaoRepositoryWrite.Add(
                FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                    .SetarDescricao("Gôndola")
                    .SetarCodigoOrigemDado(CodigoOrigemDado.Pessoal)
                    .SetarPagina(
                        FluentFactory<PaginaFactory>.Init()
                            .SetarColunas(1)
                            .SetarLargura(7)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .SetarEmpresaReferencia(domainEvent.Entity.Id.ToString())
                    .SetarEtiqueta(
                        FluentFactory<EtiquetaFactory>.Init()
                            .SetarLargura(7)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo(1) //Descrição Produto
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(10)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(7)
                            .SetarAltura(1)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarLargura(3.5M)
                            .SetarAltura(1.75M)
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(8)
                            .SetarCor("Black")
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Esquerda)
                            .SetarPadraoCodigoBarra("EAN13")
                            .SetarOrientacaoCodigoBarras("Normal")
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.CodigoProduto) //Código do produto (Código de barras ou Interno)
                            .SetarPosicaoX(0.1M)
                            .SetarPosicaoY(1)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarLargura(3)
                            .SetarAltura(1.75M)
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(20)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.ValorTotal) //Valor
                            .SetarPosicaoX((3.65M))
                            .SetarPosicaoY(1)
                            .SetarCasasDecimais(2)
                            .Criar()
                    )
                    .Criar()
            );

            //Configurações etiqueta padrão
            _etiquetaConfiguracaoRepositoryWrite.Add(
                FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                    .SetarDescricao("Padrão")
                    .SetarCodigoOrigemDado(CodigoOrigemDado.Pessoal)
                    .SetarPagina(
                        FluentFactory<PaginaFactory>.Init()
                            .SetarColunas(5)
                            .SetarLargura(21)
                            .SetarAltura(29)
                            .SetarMargemDireita(0.5M)
                            .SetarMargemEsquerda(0.5M)
                            .SetarMargemInferior(1)
                            .SetarMargemSuperior(1)
                            .Criar()
                    )
                    .SetarEmpresaReferencia(domainEvent.Entity.Id.ToString())
                    .SetarEtiqueta(
                        FluentFactory<EtiquetaFactory>.Init()
                            .SetarLargura(4)
                            .SetarAltura(3)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo(1) //Descrição Produto
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(12)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(3.5M)
                            .SetarAltura(1)
                            .SetarPosicaoX(0.25M)
                            .SetarPosicaoY(0.25M)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .AdicionarCampo(
                        FluentFactory<CampoEtiquetaFactory>.Init()
                            .SetarCodigoCampo((int)CodigoCampoEtiqueta.ValorTotal) //Valor
                            .SetarFonte("Arial")
                            .SetarTamanhoFonte(16)
                            .SetarCor("Black")
                            .SetarNegrito(true)
                            .SetarLargura(3.5M)
                            .SetarAltura(1.25M)
                            .SetarPosicaoX(0.25M)
                            .SetarPosicaoY(1.5M)
                            .SetarCasasDecimais(2)
                            .SetarCodigoAlinhamento((int)CodigoAlinhamentoCampoEtiqueta.Centralizado)
                            .Criar()
                    )
                    .Criar()
            );
        }
    }
}
