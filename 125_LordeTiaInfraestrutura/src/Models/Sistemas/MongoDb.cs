/*
 * Wraps the MongoDB service setup as an installable system. It unpacks the bundled archive and
 * hands the service work to an IMongoDbZenrizo created in the constructor. Install unpacks
 * straight into the system folder; update unpacks into a Copia subfolder, from which the service
 * class moves selected files. Install, update and remove each swallow any exception, so callers
 * never see a failure.
 */
using System;
using System.IO;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class MongoDb : SistemaBase
    {
        #region Contrutor

        private readonly IMongoDbZenrizo _mongoDbZenrizo;

        public MongoDb(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) 
            : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            // Created through the factory, so the data and log folders already exist once this
            // object is built.
            _mongoDbZenrizo = MongoDBZenrizo.Criar();
        }

        #endregion Contrutor

        #region Override

        /// <summary>
        /// Descrição do sistema
        /// </summary>
        public override string Descricao => "MongoDB";

        /// <summary>
        /// Diretorio onde está instalado
        /// </summary>
        public override string DiretorioSistema => ConstantesDeNomes.DiretorioMongoDB;

        /// <summary>
        /// Updates are unpacked here instead of over the live files, which are replaced only after
        /// the service has been stopped.
        /// </summary>
        public string DiretorioSistemaCopia => Path.Combine(ConstantesDeNomes.DiretorioMongoDB, "Copia");

        /// <summary>
        /// Nome do executavel do sistema
        /// </summary>
        public override string NomeExecutavel => "mongod.exe";

        /// <summary>
        /// Icone do sistema
        /// </summary>
        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_mongo.ico";

        /// <summary>
        /// Instala os arquivos do sistema
        /// </summary>
        public override void Instalar()
        {
            try
            {
                // Must run before _mongoDbZenrizo.Instalar, which expects the install32 and
                // install64 folders from the archive.
                Descompactar("DATA0016.CAB", DiretorioSistema, ProgressoInstalacao);
                // Progress is switched off after extraction and back to indeterminate for the
                // service setup, which reports no percentage.
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
                
                _mongoDbZenrizo.Instalar();
                
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Instala os arquivos do sistema
        /// </summary>
        public override void Atualizar()
        {
            try
            {
                Descompactar("DATA0016.CAB", DiretorioSistemaCopia, ProgressoInstalacao);
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {DescricaoTela}", this);
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);

                // On 32-bit systems this call returns at once and leaves the staged files in
                // Copia.
                _mongoDbZenrizo.Atualizar();

                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Desisntala os arquivos do sistema
        /// </summary>
        public override void Remover()
        {
            try
            {
                // Stops and removes the service only; the files stay on disk.
                _mongoDbZenrizo.Desinstalar();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Hidden from the list of systems.
        /// </summary>
        public override Visibility MostrarNaLista => Visibility.Collapsed;

        #endregion Override
    }
}
