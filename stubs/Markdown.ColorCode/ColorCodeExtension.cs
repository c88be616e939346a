// Stand-in for the Markdown.ColorCode package, which the package registry here does not serve.
// Written from this app's one call, UseColorCode(): a fenced code block whose language ColorCode
// knows is rendered as highlighted HTML by ColorCode.HTML; every other block as Markdig renders it.
using ColorCode;
using Markdig;
using Markdig.Renderers;
using Markdig.Renderers.Html;
using Markdig.Syntax;

namespace Markdown.ColorCode;

public static class MarkdownPipelineBuilderExtensions
{
    public static MarkdownPipelineBuilder UseColorCode(this MarkdownPipelineBuilder pipeline)
    {
        pipeline.Extensions.AddIfNotAlready<ColorCodeExtension>();
        return pipeline;
    }
}

public class ColorCodeExtension : IMarkdownExtension
{
    public void Setup(MarkdownPipelineBuilder pipeline) { }

    public void Setup(MarkdownPipeline pipeline, IMarkdownRenderer renderer)
    {
        // Markdig's own code block renderer stays as the fallback for blocks ColorCode cannot colour.
        if (renderer is HtmlRenderer html && html.ObjectRenderers.FindExact<CodeBlockRenderer>() is { } plain)
            html.ObjectRenderers.Replace<CodeBlockRenderer>(new ColorCodeBlockRenderer(plain));
    }
}

public class ColorCodeBlockRenderer : HtmlObjectRenderer<CodeBlock>
{
    private readonly CodeBlockRenderer plain;

    public ColorCodeBlockRenderer(CodeBlockRenderer plain) => this.plain = plain;

    protected override void Write(HtmlRenderer renderer, CodeBlock block)
    {
        ILanguage? language = block is FencedCodeBlock { Info.Length: > 0 } fenced ? Languages.FindById(fenced.Info) : null;
        if (language == null || !renderer.EnableHtmlForBlock)
        {
            plain.Write(renderer, block);
            return;
        }
        renderer.EnsureLine();
        renderer.Write(new HtmlFormatter().GetHtmlString(block.Lines.ToString(), language));
        renderer.EnsureLine();
    }
}
